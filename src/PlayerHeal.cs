/*
 * Tracks the player's health from tagged trigger contacts, shows it on a slider as damage taken,
 * and on death shows a game-over panel and sometimes an interstitial. A finished rewarded video
 * continues the game. It sets live to false, which makes Update run hoisinh to restore full health
 * and move the player to InputManager.hs. A skipped or failed video reloads the scene instead. The
 * static indead counts continues and survives scene reloads. At 2 a death shows gameOV and at 1 it
 * shows gameOV1. At 0 the interstitial plays and indead resets to 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using SDK.Api;
public class PlayerHeal : MonoBehaviour {
    public float maxHeal = 5f;
    private float healValue;
    public Slider slidePlayer;
    private float nextDamge;
    private float damgeRate = 0.1f;
    private float damgeRate2 = 0.5f;
    public Animator anim;

    public GameObject gameOV;
    public GameObject gameOV1;
    public AudioSource AudioDie;
    public static int indead = 2;
    InterstitialAdControl fullads;
    bool live;
    float timeDead;
    IEnumerator hoisinh()
    {
        anim.SetBool("isDie", false);
      
        healValue = maxHeal;
        slidePlayer.maxValue = maxHeal;
        // The slider shows damage taken, so 0 means full health.
        slidePlayer.value = 0;
        // Gives three seconds without damage after a revive.
        nextDamge = Time.time + 3f;
        // With a step of 100, the player jumps straight onto InputManager.hs whenever it is within
        // 100 units.
        transform.position = Vector3.MoveTowards(transform.position, InputManager.hs, 100);
        yield return new WaitForSeconds(0.1f);
        // The short wait keeps live false while the move settles, and Update stops starting
        // revivals once it is true.
        live = true; 
    }
	void Start () {
		healValue = maxHeal;
		slidePlayer.maxValue = maxHeal;
        slidePlayer.value = 0;
        fullads = new InterstitialAdControl();
        Advertisement.Initialize("YOUR_GAME_ID");
        live = true;
        // Time.timeScale persists across scene loads, so a reload after a frozen game-over screen
        // needs it reset here.
        Time.timeScale = 1;
    }
	// Update is called once per frame
	void Update () {
        if(live == false)
        {
            StartCoroutine(hoisinh());
            Time.timeScale = 1;
         }
        // Falling below y = -25 ends the game without going through makeDead, so no death sound
        // plays; at 0 the interstitial plays and indead goes back to 2, as in makeDead.
        if (transform.position.y <= -25f)
        {
            if (indead == 0)
            {
                fullads.loadAndShowAds("game_over");
                indead = 2;
            }
            if (PlayerHeal.indead == 2)
            {
                gameOV.SetActive(true);
            }
            if (PlayerHeal.indead == 1)
            {
                gameOV1.SetActive(true);
            }
            Time.timeScale = 0f;
        }
    }
   
	void OnTriggerEnter2D(Collider2D other) {

        // nextDamge is a shared cooldown for every damage source: enemy and bullet hits allow one
        // point per 0.1 s, standing in fire one per 0.5 s. With maxHeal 5, two hits leave
        // healValue 3 and the slider at 2.
        if (other.gameObject.tag == "enemy" && Time.time > nextDamge)
        {
            nextDamge = Time.time + damgeRate;
            healValue--;
            slidePlayer.value = maxHeal - healValue;
            StartCoroutine(animS());
            if (healValue <= 0 && live == true)
            {
                // Disabling the collider stops further triggers until a finished rewarded video
                // re-enables it.
                gameObject.GetComponent<CapsuleCollider2D>().enabled = false;
                makeDead();
            }

        }

         if (other.gameObject.tag == "bulletE" && Time.time > nextDamge)
        {
            nextDamge = Time.time + damgeRate;
            healValue--;
            slidePlayer.value = maxHeal - healValue;
            StartCoroutine(animS());
            if (healValue <= 0 && live==true)
            {
                gameObject.GetComponent<CapsuleCollider2D>().enabled = false;
                makeDead();
            }


        }

        // The pickup is removed and the shared energy count grows by one, with no cooldown.
        if (other.gameObject.tag == "Energy")
        {
            Destroy(other.gameObject);
            textEnergy.energy++;
        
        }


    }
    void OnTriggerStay2D(Collider2D other) {

        if (other.gameObject.tag == "fire" && Time.time > nextDamge)
        {
            nextDamge = Time.time + damgeRate2;
            healValue--;
            slidePlayer.value = maxHeal - healValue;
            StartCoroutine(animS());
            if (healValue <= 0&&live == true)
            {
                gameObject.GetComponent<CapsuleCollider2D>().enabled = false;
                makeDead();
            }

        }
    }
    void makeDead()
    {
       
       
        AudioDie.Play();
        // Checking 0 before the panel tests means a reset to 2 still shows gameOV in the same
        // call. For example, 0 plays the ad, becomes 2, then gameOV appears.
        if (indead == 0)
        {
            fullads.loadAndShowAds("game_over");
            indead = 2;
        }

      
        anim.SetBool("isDie", true);
        if (PlayerHeal.indead == 2)
        {
            gameOV.SetActive(true);
        }
        if (PlayerHeal.indead == 1)
        {
            gameOV1.SetActive(true);
        }

    }
    /// <summary>
    /// Holds the hit animation flag for half a second per damage point.
    /// </summary>
    IEnumerator animS()
    {
        anim.SetBool("isHit", true);
        yield return new WaitForSeconds(0.5f);
        anim.SetBool("isHit", false);
    }
    public void btnWatch()
    {
        // When the video is not ready, the button does nothing.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo",new ShowOptions { resultCallback = HandleAdResult});
        }
    }
    void HandleAdResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Time.timeScale = 1f;
                gameOV.SetActive(false);
                gameOV1.SetActive(false);
                live = false;
                // With indead at 2, the next death shows gameOV1. With it at 1, the next death
                // plays the interstitial and resets to 2.
                indead--;
                // Short protection until hoisinh, started by Update, sets the three-second window.
                nextDamge = Time.time + 1f;
                gameObject.GetComponent<CapsuleCollider2D>().enabled = true;              
                Debug.Log(" da xem het");
                break;
            case ShowResult.Skipped:
                // The scene reloads; Start then restores health, while indead keeps its value.
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                Time.timeScale = 1f;
                Debug.Log(" chua xem het");
                break;
            case ShowResult.Failed:
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                Time.timeScale = 1f;
                Debug.Log("loi");
                break;
        }
    }
}
