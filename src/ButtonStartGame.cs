/*
 * Runs the level-select menu. Awake shows a banner. Start mirrors the global audio pause in the
 * sound buttons and unlocks level buttons 2 to 6 up to the saved "saveScence" progress. Each frame
 * Update shows one of three level pages from the index i. Next and Prive change i after half a
 * second, and the lv methods load the level scenes. Escape closes the popup opened by playGame, or
 * quits the app when no popup is open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SDK.Api;


public class ButtonStartGame : MonoBehaviour {
	public GameObject PopupSL;
	public GameObject btnOnS, btnOffS;
	/// <summary>
	/// Start rebuilds both arrays with 8 slots and fills only indices 2 to 6, so a level number
	/// indexes its button directly; the other slots stay null.
	/// </summary>
	public GameObject[] btnlv, btnlvxanh;
	public GameObject btnlv2,btnlv3,btnlv4,btnlv5,btnlv6;
	public GameObject btnlv2xanh,btnlv3xanh,btnlv4xanh,btnlv5xanh,btnlv6xanh;
	public GameObject btnNext,btnPrevie;
	private int i;
	public GameObject Ima123,Ima456,Ima789;
	BannerAdControl banner;
	// Use this for initialization
	bool popupOpen;
	void Awake(){
		banner=new BannerAdControl();
		banner.showBanner(2);
	}
	void Start () {
		// check btn

		if (AudioListener.pause == true) {
			btnOnS.SetActive (false);
			btnOffS.SetActive (true);
		}
		i=0;
		btnlv=new GameObject[8];
		btnlv[2]=btnlv2;
		btnlv[3]=btnlv3;
		btnlv[4]=btnlv4;
		btnlv[5]=btnlv5;
		btnlv[6]=btnlv6;

		btnlvxanh=new GameObject[8];
		btnlvxanh[2]=btnlv2xanh;
		btnlvxanh[3]=btnlv3xanh;
		btnlvxanh[4]=btnlv4xanh;
		btnlvxanh[5]=btnlv5xanh;
		btnlvxanh[6]=btnlv6xanh;

		// With saveScence 4, levels 2, 3 and 4 switch to their unlocked buttons and 5 and 6 stay
		// locked. A missing key reads as 0 and unlocks none of them. Level 1 has no locked variant
		// and is always playable.
		for(int dem=2;dem<=6;dem++){
			if(dem<=PlayerPrefs.GetInt("saveScence")){
				btnlv [dem].SetActive (false);
				btnlvxanh[dem].SetActive (true);

			}
		}

	}

	// Update is called once per frame
	void Update () {
		// Once per press: the first closes the popup, a later one quits.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(popupOpen){
				back();	
			}else{
				
				Application.Quit();
			}	
		}
		// i is the page index, 0 to 2, for the three level groups. It is clamped here because next
		// and previous change it without bounds.
		if(i<0){
			i=0;
		}
		if (i>2) {
			i=2;
		}
		// Page 0 shows the first group and hides the previous button; page 2 shows the last group
		// and hides next; page 1 shows both buttons.
		if (i==0) {
			btnPrevie.SetActive(false);
			Ima456.SetActive(false);	
			Ima123.SetActive(true);
			Ima789.SetActive(false);
			btnNext.SetActive(true);
		}
		if(i>0){
			btnPrevie.SetActive(true);
		}
		if (i==1) {
			Ima123.SetActive(false);	
			Ima456.SetActive(true);
			Ima789.SetActive(false);
			btnNext.SetActive(true);
		}
		if (i==2) {
			Ima123.SetActive(false);
			Ima456.SetActive(false);	
			Ima789.SetActive(true);
			btnNext.SetActive(false);
		}
	}

	public void playGame(){
		PopupSL.SetActive (true);
		popupOpen = true;
	}
	public void back(){
		PopupSL.SetActive (false);
		popupOpen = false;
	}
	/// <summary>
	/// This method mutes: it pauses all audio and shows the off button. OffSound undoes it.
	/// </summary>
	public void Onsound(){
		AudioListener.pause = true;
		btnOnS.SetActive (false);
		btnOffS.SetActive (true);
	}
	public void OffSound(){
		AudioListener.pause = false;
		btnOnS.SetActive (true);
		btnOffS.SetActive (false);
	}
	/// <summary>
	/// Quick repeated taps each start their own delayed increment, so i can overshoot. Update
	/// clamps it back to the 0 to 2 range.
	/// </summary>
	public void Next(){
		StartCoroutine (next ());
	}
	public void Prive(){
		StartCoroutine (previous ());
	}
	public void lv1(){
		// Sets the time scale back to 1 in case a paused scene left it at 0.
		Time.timeScale = 1f;
		SceneManager.LoadScene("lv1");
	}
	public void lv2xanh(){
		Time.timeScale = 1f;
		SceneManager.LoadScene("lv2");
	}
	public void lv3xanh(){
		Time.timeScale = 1f;
		SceneManager.LoadScene("lv3");
	}
	public void lv4xanh(){
		Time.timeScale = 1f;
		SceneManager.LoadScene("lv4");
	}
	public void lv5xanh(){
		Time.timeScale = 1f;
		SceneManager.LoadScene("lv5");
	}
	public void lv6xanh(){
		Time.timeScale = 1f;
		SceneManager.LoadScene("lv6");
	}
	IEnumerator next(){
		yield return new WaitForSeconds (0.5f);
		i++;
	}
	IEnumerator previous(){
		yield return new WaitForSeconds (0.5f);
		i--;
	}

}
