// Stand-in for the Unity Ads service (not the real service): it initializes and shows nothing.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static Advertisement() { Engine.resetHooks.Add(() => isInitialized = false); }

		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
			Debug.Log("Advertisement.Initialize " + gameId);
		}

		public static void Show() { Debug.Log("Advertisement.Show: no ad here"); }
	}
}
