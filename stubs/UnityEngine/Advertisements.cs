// Stand-in for the Unity Ads service, not its code: no ad is fetched; once initialised every
// placement is ready, and a video shown with options always reports Finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		internal static bool initialized;

		public static void Initialize (string gameId, bool testMode)
		{
			initialized = true;
		}

		public static bool IsReady (string placementId = null)
		{
			return initialized;
		}

		public static void Show ()
		{
			Show (null, null);
		}

		public static void Show (string placementId, ShowOptions options)
		{
			Debug.Log ("Ad shown: " + (placementId ?? "video"));
			options?.resultCallback?.Invoke (ShowResult.Finished);
		}
	}
}
