// Stand-in for the ad and cross-promotion SDK (SDK.Api): an ad service, so each ad only prints what it
// would show. startSDK reads the more-apps JSON from the file that SDK_MORE_APP names and finishes on
// the next frame; when the file can't be read, as with no network, it never finishes.
using System;
using System.Collections.Generic;
using System.IO;
using SimpleJSON;
using UnityEngine;

namespace SDK.Api
{
	public class SDKControl
	{
		public event EventHandler onFinish;
		string moreApp;
		bool finished;

		public void startSDK()
		{
			try
			{
				moreApp = File.ReadAllText(Environment.GetEnvironmentVariable("SDK_MORE_APP"));
			}
			catch (Exception)
			{
				return;
			}
			new GameObject("SDK").AddComponent<SDKCallback>().sdk = this;
		}

		internal void Finish()
		{
			finished = true;
			onFinish?.Invoke(this, EventArgs.Empty);
		}

		public string getMoreApp() => moreApp;
		public bool isExitAdsLoad() => finished;
		public void showExitAds() => Debug.Log("exit ad shown");
		public void showTest(string str) => Debug.Log("test: " + str);
		public void hideBannerAds() => Debug.Log("banner hidden");

		public void clickMoreGame()
		{
			var apps = new List<string>();
			if (moreApp != null)
				foreach (JSONNode app in JSON.Parse(moreApp).AsArray.Childs)
					apps.Add(app["name"].Value + " " + app["url"].Value);
			Debug.Log("more games: " + string.Join(", ", apps));
		}
	}

	/// <summary>Calls the SDK back on the frame after startSDK, as a real SDK answers later.</summary>
	class SDKCallback : MonoBehaviour
	{
		public SDKControl sdk;

		void Update()
		{
			Destroy(gameObject);
			sdk.Finish();
		}
	}

	public class BannerAdControl
	{
		public void showBanner(int position) => Debug.Log("banner shown at " + position);
		public void hideBanner() => Debug.Log("banner hidden");
	}

	public class InterstitialAdControl
	{
		public void loadAndShowAds(string param) => Debug.Log("interstitial " + param);
	}

	public class MoreAppObject
	{
		public string icon, name, id, package_name, url;
	}
}
