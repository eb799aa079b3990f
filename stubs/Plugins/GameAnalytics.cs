// Stand-in for the GameAnalytics plug-in: keeps its settings and records each event it is sent
// (area, name, value) in Events, printing it; nothing leaves the machine.
using System.Collections.Generic;
using UnityEngine;

public static class GA
{
	public class Settings
	{
		public bool UseBundleVersion;
		public string GameKey;
		public string SecretKey;
		public string CustomArea { get; private set; }

		public void SetCustomArea(string area) { CustomArea = area; }
	}

	public class Design
	{
		public void NewEvent(string eventName) { Record(eventName, null); }

		public void NewEvent(string eventName, float value) { Record(eventName, value); }
	}

	public class Api
	{
		public readonly Design Design = new Design();
		public readonly GA_Error Error = new GA_Error();
	}

	public static readonly Settings SettingsGA = new Settings();
	public static readonly Api API = new Api();

	/// <summary>Every event sent, as "area|name" or "area|name|value".</summary>
	public static readonly List<string> Events = new List<string>();

	internal static void Record(string eventName, float? value)
	{
		string e = SettingsGA.CustomArea + "|" + eventName + (value.HasValue ? "|" + value.Value : string.Empty);
		Events.Add(e);
		Debug.Log("[GA] " + e);
	}
}

public class GA_Error
{
	public enum SeverityType { critical, error, warning, info, debug }

	public void NewEvent(SeverityType severity, string message) { GA.Record(severity + ":" + message, null); }
}
