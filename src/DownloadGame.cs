/*
 * Handles the more-games button. If no scene has started the shared SDKControl yet, it creates and
 * starts one. It then reports the click, hides the banner, shows an interstitial for the
 * "exit_dialog_more_app" placement, and toggles popupV.
 */
using UnityEngine;
using SDK.Api;
using UnityEngine.UI;
public class DownloadGame : MonoBehaviour {
	public Image icon;
	public InterstitialAdControl interAdControl;
	public GameObject popupV;
	string urlInstall;
	// Use this for initialization
	void Start () {
	interAdControl= new InterstitialAdControl();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void GameTrongName(){
		
		if(ConstantSdk.sdkControl==null)
		{
			
			ConstantSdk.sdkControl=new SDK.Api.SDKControl();
			ConstantSdk.sdkControl.startSDK();
		}
		ConstantSdk.sdkControl.clickMoreGame();
		ConstantSdk.sdkControl.hideBannerAds();
		interAdControl.loadAndShowAds("exit_dialog_more_app");
		popupV.SetActive(!popupV.activeInHierarchy);
		
	}
	
	public void CallPackageName(){
		
	}
}
