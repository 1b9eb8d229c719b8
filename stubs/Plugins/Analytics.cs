// Stand-in for the Google Universal Analytics plug-in: Analytics.gua is always set, and each hit
// is printed instead of sent.
using UnityEngine;

public static class Analytics {

	public static AnalyticsTracker gua = new AnalyticsTracker();
}

public class AnalyticsTracker {

	/// <summary>Prints an event hit; a null label or a negative value is left out, as no value.</summary>
	public void sendEventHit(string category, string action, string label, int value) {
		string hit = "Analytics event: " + category + " / " + action;
		if (label != null) hit += " / " + label;
		if (value >= 0) hit += " = " + value;
		Debug.Log(hit);
	}
}
