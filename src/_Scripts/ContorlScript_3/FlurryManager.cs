using UnityEngine;
using System.Collections.Generic;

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
