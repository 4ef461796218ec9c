// Stand-ins for the analytics plug-in (FlurryAndroid: logs each event) and the ad plug-in
// (PGAdvertise: there is no ad service here, so no ad ever shows). Not the plug-ins' code.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAndroid
{
	public static void logEvent(string eventName) { Engine.Log("analytics: " + eventName); }
	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		List<string> list = new List<string>();
		foreach (KeyValuePair<string, string> kv in parameters) list.Add(kv.Key + "=" + kv.Value);
		Engine.Log("analytics: " + eventName + " {" + string.Join(", ", list) + "}");
	}
	public static void onEndSession() { Engine.Log("analytics: end session"); }
}

public class PGAdvertise : MonoBehaviour
{
	static PGAdvertise s_Instance;
	public static PGAdvertise sharedInstance
	{
		get
		{
			if (s_Instance == null)
			{
				GameObject go = new GameObject("PGAdvertise");
				go.active = false;
				DontDestroyOnLoad(go);
				s_Instance = go.AddComponent<PGAdvertise>();
			}
			return s_Instance;
		}
	}
	public bool IsShowing() { return false; }
}
