using System;
using System.Collections.Generic;

/// <summary>
/// Events by their type. Each type's handlers are one combined delegate, so a handler that unsubscribes
/// during a publish leaves the running call list whole.
/// </summary>
public static class EventMgr
{
    private static readonly Dictionary<Type, Delegate> s_dicHandler = new Dictionary<Type, Delegate>();

    public static void Subscribe<T>(Action<T> handler)
    {
        s_dicHandler.TryGetValue(typeof(T), out Delegate handlers);
        s_dicHandler[typeof(T)] = Delegate.Combine(handlers, handler);
    }

    public static void Unsubscribe<T>(Action<T> handler)
    {
        if (s_dicHandler.TryGetValue(typeof(T), out Delegate handlers))
        {
            s_dicHandler[typeof(T)] = Delegate.Remove(handlers, handler);
        }
    }

    public static void Publish<T>(T e)
    {
        if (s_dicHandler.TryGetValue(typeof(T), out Delegate handlers))
        {
            (handlers as Action<T>)?.Invoke(e);
        }
    }
}
