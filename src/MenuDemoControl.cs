/*
 * Runs the title menu. Start resets time and shows a banner. Escape shows the exit ad if one has
 * loaded; otherwise it opens MoreGameQuit, or quits if that is unset. Play hides the banner and
 * then either loads NextScenes directly or passes the name to a LoadingScenesControll, activates
 * it and freezes time. That loader counts unscaled time, so it still advances.
 */
using UnityEngine;
using SDK.Api;
public class MenuDemoControl : MonoBehaviour {
	public string NextScenes;
	public LoadingScenesControll _loading;
	BannerAdControl bannerAd;
	public GameObject MoreGameQuit;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		bannerAd=new BannerAdControl();
		bannerAd.showBanner(2);
	}
	// kiểm tra các sự kiện giữa pc với android
	private void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Reads the shared SDKControl, which must already have been created by splControl or
			// DownloadGame when Escape is pressed.
			bool isLoadQuitAds = ConstantSdk.sdkControl.isExitAdsLoad();
			if(isLoadQuitAds){
				ConstantSdk.sdkControl.showExitAds();
			} else {
				ConstantSdk.sdkControl.showTest("Khong load dc exit ads");
				if(MoreGameQuit!=null)
				{
					MoreGameQuit.SetActive(true);
				}
				else
				{
					Application.Quit();
				}
			}
		}
	}
	
	public void Play()
	{
		
		bannerAd.hideBanner();
		if (_loading == null) {
			Application.LoadLevel(NextScenes);
		} else {
			_loading.NextScenes = NextScenes;
			_loading.gameObject.SetActive(true);
			Time.timeScale = 0;
		}
	}
}
