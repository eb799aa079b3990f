/*
 * Sends design and error events through the GA API from one lazily created shared instance. Each
 * design event first sets a custom area, which falls back to the loaded level's name when the area
 * is null or empty, and its name joins category, topic and id with colons.
 */
using UnityEngine;
using System;

namespace Rentavel
{
	/// <summary>
	/// Analytics tracking for the game.
	/// </summary>
	public class GBAnalytics
	{
		/// <summary>
		/// Assigned only inside the lock in Instance. It is volatile so the unlocked first check
		/// reads the latest reference.
		/// </summary>
		private static volatile GBAnalytics instance;

		public GBAnalytics()
		{
		}

		private static object syncRoot = new UnityEngine.Object();

		public static string GetCurrentDefaultArea()
		{
			return Application.loadedLevelName;
		}

		public void TrackDesignEvent(string category, string topic = null, string id = null, float? value = null)
		{
			TrackDesignEventWithArea(null, category, topic, id, value);
		}

		public void TrackDesignEventWithArea(string area, string category, string topic = null, string id = null, float? value = null)
		{
			if (string.IsNullOrEmpty(area))
			{
				area = GetCurrentDefaultArea();
			}

			GA.SettingsGA.SetCustomArea(area);
			// Only a supplied value selects the overload that takes one, so events without a value
			// use the overload that has none.
			if (!value.HasValue)
			{
				GA.API.Design.NewEvent(CreateGaEventName(category, topic, id));
			}
			else
			{
				GA.API.Design.NewEvent(CreateGaEventName(category, topic, id), (float)value);
			}
		}

		public void TrackErrorEvent(string message)
		{
			GA.API.Error.NewEvent(GA_Error.SeverityType.error, message);
		}

		/// <summary>
		/// Null parts are skipped but empty ones are kept: ("Shop", null, "7") gives "Shop:7",
		/// while ("Shop", "", "7") gives "Shop::7".
		/// </summary>
		private string CreateGaEventName(string category, string topic, string id)
		{
			if (topic != null)
			{
				category = category + ":" + topic;
			}
			if (id != null)
			{
				category = category + ":" + id;
			}
			return category;
		}

		public static GBAnalytics Instance
		{
			get
			{
				if (instance == null)
				{
					lock (syncRoot)
					{
						if (instance == null)
						{
							instance = new GBAnalytics();
						}
					}
				}

				return instance;
			}
		}
	}
}
