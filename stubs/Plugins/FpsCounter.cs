// Stand-in for the CodeStage FPS counter: a component that keeps the settings made on it.
using UnityEngine;

namespace CodeStage.AdvanecedFPSCounter
{
	public class FPSCounterData
	{
		public bool resetAverageOnNewScene;
	}

	public class DeviceInfoCounterData
	{
		public bool CpuModel = true;
		public bool GpuModel = true;
		public bool RamSize = true;
		public bool ScreenData = true;
	}

	public class AFPSCounter : MonoBehaviour
	{
		private static AFPSCounter _instance;
		private bool _keepAlive;

		public FPSCounterData fpsCounter = new FPSCounterData();
		public DeviceInfoCounterData deviceInfoCounter = new DeviceInfoCounterData();

		public static AFPSCounter Instance
		{
			get
			{
				if (_instance == null) _instance = new GameObject("Advanced FPS Counter").AddComponent<AFPSCounter>();
				return _instance;
			}
		}

		/// <summary>Kept across scene loads while set.</summary>
		public bool keepAlive
		{
			get { return _keepAlive; }
			set
			{
				_keepAlive = value;
				if (value) DontDestroyOnLoad(gameObject);
			}
		}
	}
}
