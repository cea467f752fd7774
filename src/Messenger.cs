/*
 * Keeps one combined Callback per event name; AddListener and RemoveListener add a handler to it
 * or take one from it, and Broadcast runs it, calling the listeners in the order they were added.
 */
using System;
using System.Collections.Generic;

public delegate void Callback();

/// <summary>
/// Named events without arguments. A name stays in eventTable only while it has a listener.
/// </summary>
public static class Messenger
{
    public static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Callback handler)
    {
        eventTable.TryGetValue(eventType, out Delegate d);
        // A name with no entry gives null, and null plus a handler is that handler alone. Adding
        // the same handler twice makes it run twice on each broadcast.
        eventTable[eventType] = (Callback)d + handler;
    }

    public static void RemoveListener(string eventType, Callback handler)
    {
        if (eventTable.TryGetValue(eventType, out Delegate d))
        {
            d = (Callback)d - handler;
            if (d == null)
            {
                eventTable.Remove(eventType);
            }
            else
            {
                eventTable[eventType] = d;
            }
        }
    }

    public static void Broadcast(string eventType)
    {
        if (eventTable.TryGetValue(eventType, out Delegate d))
        {
            ((Callback)d)();
        }
    }

    public static void Cleanup()
    {
        eventTable.Clear();
    }
}
