/*
 * Splash scene. Awake creates and starts the shared SDKControl with HandleOnFinish subscribed. It
 * also starts a 7-second fallback that shows a network popup whose button loads scene 1. When the
 * SDK finishes, the more-app JSON array is parsed into ConstantSdk.listMoreApp, a "start_app"
 * interstitial is shown, the fallback is stopped, and scene 1 loads 0.4 seconds later.
 */
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using SimpleJSON;
using SDK.Api;
using UnityEngine.SceneManagement;

public class splControl : MonoBehaviour {
	public InterstitialAdControl interAdControl;
	public GameObject popupNetwork;
	public Button btnStartGame;
	private Coroutine networkErrorRoutine;
	private void Awake()
	{
		popupNetwork.SetActive(false);
		interAdControl=new InterstitialAdControl();
		networkErrorRoutine=StartCoroutine(RunGameonNetWorkError());
		ConstantSdk.sdkControl=new SDK.Api.SDKControl();
		ConstantSdk.sdkControl.onFinish+=HandleOnFinish;
		ConstantSdk.sdkControl.startSDK();
	}

	// Use this for initialization
	void Start () {
	
	}
		
	IEnumerator RunGameonNetWorkError()
	{
		
		yield return new WaitForSeconds (7f);
		popupNetwork.SetActive(true);
		// The listener is attached only after the timeout, so the button does nothing before the
		// popup appears.
		btnStartGame.onClick.AddListener(TaskOnClick);
		
	}
	void TaskOnClick(){
		SceneManager.LoadScene(1);
	}
	IEnumerator StartGame()
	{
		yield return new WaitForSeconds (0.4f);
		SceneManager.LoadScene(1);
		
	}
	public void HandleOnFinish(System.Object sender,EventArgs args){
		string objects=ConstantSdk.sdkControl.getMoreApp();
		// A null result skips parsing, leaving listMoreApp as it was.
		if(objects!=null)
		{	
			
			ConstantSdk.listMoreApp=new List<MoreAppObject>();
			var jsonObject=JSON.Parse(objects);
			var rootNode=jsonObject.AsArray;
			// Each array element becomes one MoreAppObject built from its icon, name, id,
			// package_name and url fields.
			foreach(JSONNode item in rootNode.Childs)
			{
				MoreAppObject j=new MoreAppObject();
				j.icon=item["icon"].Value;
				j.name=item["name"].Value;
				j.id=item["id"].Value;
				j.package_name=item["package_name"].Value;
				j.url=item["url"].Value;
				ConstantSdk.listMoreApp.Add(j);		
			}
		}
		interAdControl.loadAndShowAds("start_app");
		// Stopping the fallback keeps the network popup from appearing once the SDK has already
		// finished.
		if(networkErrorRoutine!=null)
		{
			StopCoroutine(networkErrorRoutine);
		}
		StartCoroutine(StartGame());
	}
}
