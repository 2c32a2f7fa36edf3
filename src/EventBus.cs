using System;
using System.Collections.Generic;
using UnityEngine;

public class EventBus
{
    private static EventBus _instance;

    private readonly Dictionary<string, List<Action<object>>> _dic =
        new Dictionary<string, List<Action<object>>>();

    private EventBus()
    {
    }

    public static EventBus GetInstance()
    {
        // The instance is created lazily on first use.
        return _instance ?? (_instance = new EventBus());
    }


    public void Emit(string eventName, object eventData = null)
    {
        // Listeners run in the order they were added; null entries are skipped. A copy is walked, so
        // a listener may add or remove listeners while it runs.
        if (_dic.ContainsKey(eventName))
            new List<Action<object>>(_dic[eventName]).ForEach(x => x?.Invoke(eventData));
    }

    public void EmitOnce(string eventName, object eventData = null)
    {
        if (_dic.ContainsKey(eventName))
        {
            // A copy is walked, so a listener may add or remove listeners for this same event.
            new List<Action<object>>(_dic[eventName]).ForEach(x => x?.Invoke(eventData));
            // Listeners run first, then the whole event entry is removed, including listeners
            // added during the emit.
            RemoveAllListener(eventName);
        }
    }

    /// <summary>
    /// 直接覆盖原事件
    /// </summary>
    /// <param name="eventName"></param>
    /// <param name="listener"></param>
    public void AddOnlyListener(string eventName, Action<object> listener)
    {
        if (!_dic.ContainsKey(eventName))
            _dic.Add(eventName, new List<Action<object>>());

        // Any earlier listeners are dropped, so exactly one remains.
        _dic[eventName].Clear();
        _dic[eventName].Add(listener);
    }

    public void AddListener(string eventName, Action<object> listener)
    {
        if (!_dic.ContainsKey(eventName))
            _dic.Add(eventName, new List<Action<object>>());
        // Adding the same delegate twice makes it run twice on every emit.
        _dic[eventName].Add(listener);
    }

    public void RemoveListener(string eventName, Action<object> listener)
    {
        if (_dic.ContainsKey(eventName))
            _dic[eventName].Remove(listener);
    }

    public void RemoveAllListener(string eventName)
    {
        if (_dic.ContainsKey(eventName))
            _dic.Remove(eventName);
    }
}
