// Stand-in for Unity's ad service (UnityEngine.Advertisements): ready once initialized; a video
// prints its placement and reports Finished, as if watched, unless a test sets another result.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;
		public static ShowResult result = ShowResult.Finished;

		public static void Initialize(string gameId) => initialized = true;
		public static bool IsReady(string placementId) => initialized;

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("video " + placementId);
			showOptions.resultCallback(result);
		}
	}
}
