/*
 * Keeps the last awakened instance in m_pIns and passes an event name and its parameters straight
 * to FlurryAndroid.logEvent.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Flurry 统计：带参数记录事件
/// </summary>
public class FlurryManager : MonoBehaviour {
    public static FlurryManager m_pIns;

    void Awake () {
        m_pIns = this;
    }

    public void LogEventWithParameters(string eventName, Dictionary<string, string> parameters)
    {
        FlurryAndroid.logEvent(eventName, parameters);
    }
}
