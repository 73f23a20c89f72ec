// Stand-in for the Unity ad service (UnityEngine.Advertisements): an ad is always ready, and showing one
// reports ShowResult.Finished to ShowOptions.resultCallback at the start of the next frame.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool IsReady(string placementId) => true;

		public static void Show(string placementId = null, ShowOptions showOptions = null) {
			var callback = showOptions?.resultCallback;
			if (callback != null) Engine.Post(() => callback(ShowResult.Finished));
		}
	}
}
