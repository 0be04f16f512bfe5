// Stand-in for the Flurry analytics SDK: an event and its parameters are written to the log.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAndroid
{
	public static void logEvent(string eventName)
	{
		Debug.Log("Flurry event " + eventName);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		List<string> pairs = new List<string>();
		foreach (KeyValuePair<string, string> kv in parameters) pairs.Add(kv.Key + "=" + kv.Value);
		Debug.Log("Flurry event " + eventName + " " + string.Join(" ", pairs));
	}
}
