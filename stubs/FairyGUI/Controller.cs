// Stand-in for FairyGUI (UI library, not served): Controller, a component's page switch (pages are counted, not drawn).
using System;

namespace FairyGUI
{
    public class Controller
    {
        public string name;
        private readonly int _pageCount;
        private int _selectedIndex;

        internal Controller(string name, int pageCount, int selectedIndex)
        {
            this.name = name;
            _pageCount = pageCount;
            _selectedIndex = selectedIndex;
        }

        public int selectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (value < -1 || value >= _pageCount)
                {
                    throw new ArgumentOutOfRangeException("value", "controller " + name + " has " + _pageCount + " pages, index " + value);
                }
                _selectedIndex = value;
            }
        }
    }
}
