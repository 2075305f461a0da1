// Stand-in for the Britenia rewarded-video ads SDK: Init succeeds, a placement loads (in a second,
// as over a network) and its ad completes, but the view is not billable unless a test's own call
// says so; an empty placement fails. Answers come on a later frame.
using System;
using UnityEngine;

namespace Britenia
{
	public class AdViewResult
	{
		public bool BillableCriteriaMet;
	}

	public static class BriteniaSDK
	{
		public static event Action OnInitSuccess;

		public static void Init(string appId)
		{
			Host.Later(() => { if (OnInitSuccess != null) OnInitSuccess(); });
		}

		internal static void Clear()
		{
			OnInitSuccess = null;
			Ads.Clear();
		}

		public static class Ads
		{
			public static event Action OnAdReady;
			public static event Action<AdViewResult> OnAdComplete;
			public static event Action<string> OnAdError;

			// Only a test sets this: the next completed views count as billable.
			public static bool billableForTest;

			internal static void Clear()
			{
				OnAdReady = null;
				OnAdComplete = null;
				OnAdError = null;
				billableForTest = false;
			}

			public static void LoadAd(string placementId)
			{
				Host.Later(() =>
				{
					if (string.IsNullOrEmpty(placementId)) { if (OnAdError != null) OnAdError("No placement given"); }
					else if (OnAdReady != null) OnAdReady();
				}, 1);
			}

			public static void StartAd()
			{
				AdViewResult result = new AdViewResult { BillableCriteriaMet = billableForTest };
				Host.Later(() => { if (OnAdComplete != null) OnAdComplete(result); });
			}
		}
	}
}
