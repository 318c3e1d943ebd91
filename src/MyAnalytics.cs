/*
 * Reports player actions to Unity Analytics as custom events, each method building a one-entry
 * parameter dictionary and sending it under its own event name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class MyAnalytics : MonoBehaviour {

	// Use this for initialization
	void Start () {
    }

    public void LogClick(string click)
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("Button", click);
        Analytics.CustomEvent("Click", dictionary);
    }

    public void LogDuration(float duration)
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        // Duration is sent as a float value, unlike the life score, which is sent as a string.
        dictionary.Add("gameDuration", duration);
        Analytics.CustomEvent("Duration", dictionary);
    }

    public void LogLifeScore(string score)
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("lifeScore", score);
        Analytics.CustomEvent("LifeScore", dictionary);
    }
}
