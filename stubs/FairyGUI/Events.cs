// Stand-in for FairyGUI (the UI library), written for this project: its callback delegates, the event context and EventListener.
using System.Collections.Generic;

namespace FairyGUI
{
    public delegate void EventCallback0();
    public delegate void EventCallback1(EventContext context);
    public delegate void TimerCallback(object param);
    public delegate void ListItemRenderer(int index, GObject item);
    public delegate void GTweenCallback();
    public delegate void PlayCompleteCallback();

    public class InputEvent
    {
        public float x;
        public float y;
    }

    public class EventContext
    {
        public object data;
        public InputEvent inputEvent;
    }

    /// <summary>
    /// A list of callbacks of either kind. Add stacks callbacks (the same one twice is called twice);
    /// Set replaces them all.
    /// </summary>
    public class EventListener
    {
        private readonly List<System.Delegate> _callbacks = new List<System.Delegate>();

        public void Add(EventCallback0 callback) { _callbacks.Add(callback); }
        public void Add(EventCallback1 callback) { _callbacks.Add(callback); }
        public void Set(EventCallback0 callback) { _callbacks.Clear(); _callbacks.Add(callback); }
        public void Set(EventCallback1 callback) { _callbacks.Clear(); _callbacks.Add(callback); }
        public void Remove(EventCallback0 callback) { _callbacks.Remove(callback); }
        public void Remove(EventCallback1 callback) { _callbacks.Remove(callback); }

        /// <summary>Calls every callback with a context holding data and the current touch position.</summary>
        public void Call(object data = null)
        {
            var touch = Stage.inst.touchPosition;
            var context = new EventContext { data = data, inputEvent = new InputEvent { x = touch.x, y = touch.y } };
            foreach (System.Delegate d in _callbacks.ToArray())
            {
                if (d is EventCallback0 c0) c0();
                else ((EventCallback1)d)(context);
            }
        }
    }
}
