using UnityEngine;
using UnityEngine.UI;

using System.Collections;

namespace Britenia.BriteniaExample
{		
	public class BriteniaExample : MonoBehaviour
	{
		public const string APP_ID = "test-app-id";
		public const string PLACEMENT_ID = "YOUR-PLACEMENT-ID";
		public SelectionBlock[] AdChoiceBlocks;
		public GvrHead MainCamera;
		public Text LoadingText;
		public Text BillingText;

		int _coins;
		public int Coins
		{
			get { return _coins; }
			private set { _coins = value; }
		}

		#region SDK Init
		bool _isSDKReady;

		void Awake()
		{
			// Not loading yet, disable text
			LoadingText.enabled = false;

			BriteniaSDK.OnInitSuccess += () =>
			{
				print ("SDK Ready");
				// This tells that AdSDK has been initialised and is ready. Placements can be loaded after this point.
				_isSDKReady = true;

				// Ad handlers are attached only after init succeeds.
				BriteniaSDK.Ads.OnAdReady += () =>
				{
					// The Ad is ready to be presented. Present it.
					BriteniaSDK.Ads.StartAd();					
				};

				BriteniaSDK.Ads.OnAdComplete += (AdViewResult adViewResult) =>
				{				
					LoadingText.enabled = false;
					// Ends the loading animation, which otherwise loops forever.
					StopAllCoroutines();
						
					if(adViewResult.BillableCriteriaMet)
					{
						Coins+=500;
						SetBillingText("Event Paid");
					} else
					{
						SetBillingText("Event Not Paid");
					}
				};
					
				BriteniaSDK.Ads.OnAdError += (string e) =>
				{
					// Inform player something has gone wrong.
					// Can "ignore" this placement for this session and retry again later.
					SetText(e);
					Debug.LogError("Ad load error:" + e);
				};
			};
				
			BriteniaSDK.Init(APP_ID);
		}
		#endregion

		void Start()
		{
			Coins = 0;
			
			foreach(SelectionBlock block in AdChoiceBlocks)
			{
				block.OnSelectedArgument += WatchAd;
			}
		}

		void SetBillingText(string text)
		{
			if(BillingText != null)
			BillingText.text = text;
		}

		// Structure Sequence -- [Select a Placement] -> Loading -> Loaded -> Watching
		public void WatchAd(string placementID)
		{
			// Selections made before init succeeds are dropped, with no retry.
			if(!_isSDKReady)
			{
				return;
			}
			
			BriteniaSDK.Ads.LoadAd(placementID);
			// Stopping first keeps only one loading animation running when blocks are selected
			// repeatedly.
			StopAllCoroutines();
			StartCoroutine(LoadingTextProcedure());
		}

		void SetText(string text)
		{
			// Stopping the animation keeps it from overwriting this message on its next tick.
			StopAllCoroutines();
			LoadingText.text = text;
		}
		
		// Simple code-generated loading text with animated periods -- loops forever until stopped by calling StopAllCoroutines(). 
		IEnumerator LoadingTextProcedure()
		{
			LoadingText.enabled = true;

			while(true)
			{
				string text = "Loading ";
				// One cycle shows "Loading " then one, two and three periods, 0.2 s each, so 0.8 s
				// per loop.
				for(int i = 0; i < 4; i++)
				{	
					LoadingText.text = text;
					text+=".";
					yield return new WaitForSeconds(0.2f);
				}
			}
		}
	}
}
