/*
 * Holds a major.minor.build version and an ascending Android code as an asset, loaded from
 * Resources or created fresh when absent. Initialize rebuilds the three derived strings from the
 * numeric fields, so it must run after any field changes. Increment calls it itself after raising
 * build, carrying into minor and then into major, and raising the code.
 */
using UnityEngine;
using System;

namespace Rentavel
{
	/// <summary>
	/// Defines an app bundle version number and build number
	/// </summary>
	public class GBAppVersionNumber : ScriptableObject
	{
		public const string SAVE_FILE_NAME = "gb_app_version";
		public const string SAVE_FILE_PATH = "Assets/Resources/gb_app_version.asset";

		[Tooltip("The major version number.")]
		public int major;
		[Tooltip("The minor version number, range [0 - 9].")]
		public int minor;
		[Tooltip("The build number, range [0 - 999].")]
		public int build;
		[Tooltip("Format = major.minor")]
		public string shortBundleVersion;
		[Tooltip("Format = major.minor.build")]
		public string bundleVersion;
		[Tooltip("Format = major.minor.build.bundleVersionCode (date)")]
		public string buildVersion;
		[Tooltip("An ascending integer value used for Android builds.")]
		public int bundleVersionCode;

		public void Initialize()
		{
			shortBundleVersion = CreateShortBundleVersion();
			bundleVersion = CreateBundleVersion();
			buildVersion = CreateBuildVersion();
		}

		/// <summary>
		/// For example, 1.9.999 becomes 2.0.000: the build rollover lifts minor to 10, and the
		/// second check carries that into major. The code rises by one on every call.
		/// </summary>
		public void Increment()
		{
			build++;
			if (build > 999)
			{
				build = 0;
				minor++;
			}
			if (minor > 9)
			{
				minor = 0;
				major++;
			}

			bundleVersionCode++;

			Initialize();
		}

		private string CreateShortBundleVersion()
		{
			return string.Empty + major + "." + minor;
		}

		/// <summary>
		/// Pads build to at least three digits, so 1.2 with build 7 gives "1.2.007". Builds above
		/// 999 keep all their digits.
		/// </summary>
		private string CreateBundleVersion()
		{
			string buildNumber = string.Empty + build;

			while (buildNumber.Length < 3)
				buildNumber = "0" + buildNumber;

			return CreateShortBundleVersion() + "." + buildNumber;
		}

		private string CreateBuildVersion()
		{
			DateTime time = DateTime.Now;
			// Only "v" separates the build digits from the code, as in "1.2.007v15". A local time
			// stamp in parentheses follows.
			return CreateBundleVersion() + "v" + bundleVersionCode + " (" + time.ToString("MM:dd:yy-hhmm") + ")";
		}

		public static GBAppVersionNumber Load()
		{
			GBAppVersionNumber version = Resources.Load(SAVE_FILE_NAME, typeof(GBAppVersionNumber)) as GBAppVersionNumber;
			// A fresh instance has every number zero, which yields "0.0" and "0.0.000". This
			// method does not save it.
			if (version == null)
			{
				version = ScriptableObject.CreateInstance<GBAppVersionNumber>();
				version.Initialize();
			}
			return version;
		}
	}
}
