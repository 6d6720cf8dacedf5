// Stand-in for the event messenger: Broadcast calls the listeners added for that event.
using System;
using System.Collections.Generic;

public static class Messenger
{
    static Dictionary<string, Action> listeners = new();

    public static void AddListener(string _event, Action _callback) => listeners[_event] = listeners.GetValueOrDefault(_event) + _callback;

    public static void Broadcast(string _event) => listeners.GetValueOrDefault(_event)?.Invoke();
}
