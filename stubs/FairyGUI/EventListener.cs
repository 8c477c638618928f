// Stand-in for FairyGUI (UI library, not served): event listeners (onClick, onPlayEnd) and their callbacks.
using System.Collections.Generic;

namespace FairyGUI
{
    public delegate void EventCallback0();

    public class EventListener
    {
        private readonly List<EventCallback0> callbacks = new List<EventCallback0>();

        public void Add(EventCallback0 callback)
        {
            callbacks.Add(callback);
        }

        public void Clear()
        {
            callbacks.Clear();
        }

        public void Call()
        {
            // a callback may add or clear while the list is being called: call the callbacks present now
            foreach (EventCallback0 c in callbacks.ToArray())
            {
                c();
            }
        }
    }
}
