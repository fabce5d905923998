/*
 * Controls play inside a level. Escape pauses the game. Each frame the saved progress is
 * normalized: a missing key becomes 1 and a 7 becomes 6. It also handles the next, back, resume
 * and replay buttons. When the player enters this object's trigger, it shows popupV and freezes
 * time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using SDK.Api;

public class GameControler : MonoBehaviour {
	public GameObject popupGO;
	public GameObject popupGO2;
	public GameObject popupV;
	public GameObject PopPause;
	public GameObject player;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		player = PlayerController.Instance.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.Escape))
		{PopPause.SetActive(true);
		Time.timeScale=0;
		}
		
		if(PlayerPrefs.HasKey("saveScence"))
		{
			// Progress above 6 would have no button in the menu, so a 7 written by btnNext after
			// the last level is stored back as 6.
			if(PlayerPrefs.GetInt("saveScence")==7)
			{
				PlayerPrefs.SetInt("saveScence",6);
				PlayerPrefs.Save();
			}
		}
		else
		{
			PlayerPrefs.SetInt("saveScence",1);
		}
		PlayerPrefs.Save();		

	}

	public void btnNext(){
		Time.timeScale = 1f;
		// From build index 3 this loads index 4 and raises saveScence to 4 if it was lower;
		// progress never goes down. The scene loads on a later frame, so the lines after LoadScene
		// still run.
		int thisSceneNumber=SceneManager.GetActiveScene().buildIndex;
		int nextScene=thisSceneNumber+1;
		SceneManager.LoadScene(nextScene);
		if(PlayerPrefs.GetInt("saveScence")<nextScene)
		{
			PlayerPrefs.SetInt("saveScence",nextScene);
			PlayerPrefs.Save();
		}
	}
	public void btnBack(){
		
		Time.timeScale=1;
		SceneManager.LoadScene("lv0");
	}
	public void resume(){
		Time.timeScale = 1f;
		PopPause.SetActive (false);
	}
	public void btnRePlay(){
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		Debug.Log (PlayerHeal.indead);
		Time.timeScale = 1f;
		// Each replay lowers the shared counter, and reaching 0 resets it to 2. For example, 1
		// becomes 0 and then 2.
		PlayerHeal.indead=PlayerHeal.indead-1;
		if(PlayerHeal.indead==0)
		{
			PlayerHeal.indead=2;
		}
		popupGO.SetActive(false);
		popupGO2.SetActive (false);
	}
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag=="Player"){
			popupV.SetActive(true);
			Time.timeScale=0;
		}
	}
}
