// Stand-in for FairyGUI (UI library, not served): event listeners (onClick, onPlayEnd, onChanged) and their callbacks.
using System;
using System.Collections.Generic;

namespace FairyGUI
{
    public delegate void EventCallback0();

    public delegate void EventCallback1(EventContext context);

    public class EventContext
    {
        public object sender;
    }

    public class EventListener
    {
        private readonly object owner;
        private readonly List<Delegate> callbacks = new List<Delegate>();

        internal EventListener(object owner)
        {
            this.owner = owner;
        }

        public void Add(EventCallback0 callback)
        {
            callbacks.Add(callback);
        }

        public void Add(EventCallback1 callback)
        {
            callbacks.Add(callback);
        }

        public void Remove(EventCallback0 callback)
        {
            callbacks.Remove(callback);
        }

        public void Remove(EventCallback1 callback)
        {
            callbacks.Remove(callback);
        }

        public void Clear()
        {
            callbacks.Clear();
        }

        public void Call()
        {
            // a callback may add, remove or clear while the list is being called: call the callbacks present now
            Delegate[] now = callbacks.ToArray();
            EventContext context = new EventContext();
            context.sender = owner;
            for (int i = 0; i < now.Length; i++)
            {
                EventCallback0 c0 = now[i] as EventCallback0;
                if (c0 != null)
                {
                    c0();
                }
                else
                {
                    ((EventCallback1)now[i])(context);
                }
            }
        }
    }
}
