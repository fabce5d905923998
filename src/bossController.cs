/*
 * Moves a boss around four detached waypoints in a loop and fires a bullet at the player once per
 * second after the player comes within range along x. It loses one health per player bullet or
 * player touch, with the slider mirroring it. When health reaches zero or below, it spawns
 * bossbum, hides wall if assigned and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class bossController : MonoBehaviour {
    public GameObject bossbum;
    public GameObject player;
    public float bulletSpeed;

    private Transform posH;
    public Transform[] posHe;
    public Transform posH1;
    public Transform posH2;
    public Transform posH3;
    public Transform posH4;
    int i;
    public float healValue;
    public Slider SliderBoss;

    public Rigidbody2D bulletE;
    public Transform shotHere;
    float shotRate = 1f;
    float nextShot;
    bool canShot;
    bool isdead;
    public GameObject wall;
	// Use this for initialization
	void Start () {
        // Patrolling and slider setup happen only when posH1 is assigned. Detaching the waypoints
        // keeps them fixed in the world while the boss moves.
        if (posH1 != null) {
            posH1.parent = null;
            posH2.parent = null;
            posH3.parent = null;
            posH4.parent = null;
            posHe = new Transform[4];
            posHe[0] = posH1;
            posHe[1] = posH2;
            posHe[2] = posH3;
            posHe[3] = posH4;
            posH = posHe[0];

            SliderBoss.maxValue = healValue;
            SliderBoss.value = healValue;
        }

        canShot = false;
        isdead = false;

    }
	
	// Update is called once per frame
	void Update () {
        // This is a signed difference, so a player anywhere to the boss's right also enables
        // shooting. Once set, canShot stays true until death.
        if(transform.position.x - player.transform.position.x <= 15 && !isdead)
        {
            canShot = true;
        }


        if (posH1 != null){
            // MoveTowards lands exactly on the target, so the equality check below succeeds at 3
            // units per second. The index then wraps 0, 1, 2, 3, 0.
            transform.position = Vector3.MoveTowards(transform.position, posH.position, 3f * Time.deltaTime);
            if(transform.position == posHe[i].position)
            {
                i++;
                if (i == 4)
                {
                    i = 0;
                }
                posH = posHe[i];
            }
        }
       


        // This runs every frame, so health taken below zero by triggers is handled on the next
        // Update.
        if (healValue <= 0)
        {
            makeDead();
        }


        if (Time.time > nextShot && canShot == true)
        {
            nextShot = Time.time + shotRate;
            Rigidbody2D bulletE1 = Instantiate(bulletE, shotHere.position, Quaternion.Euler(0, 0, 0));
            // The direction is not normalised, so the impulse grows with distance and frame time.
            // A player 10 units away with bulletSpeed 50 at deltaTime 0.02 gets an impulse of
            // magnitude 10.
            Vector2 direction = (Vector2)player.transform.position - (Vector2)transform.position;
           bulletE1.AddForce(direction * Time.deltaTime * bulletSpeed, ForceMode2D.Impulse);

        }




    }
    void makeDead()
    {
        isdead = true;
        canShot = false;
        // The collider is disabled at once so no more hits register before Destroy takes effect at
        // the end of the frame.
        gameObject.GetComponent<CapsuleCollider2D>().enabled = false;
        if (wall != null)
        {
            wall.SetActive(false);
           
        }
        Instantiate(bossbum,transform.position,transform.rotation);
        Destroy(gameObject);
    }
   
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "bulletP")
        {
            Destroy(other.gameObject);
            healValue--;
            SliderBoss.value = healValue;
        }
        // Each player contact costs the boss one point per trigger entry.
        if (other.gameObject.tag == "Player")
        {
       
            healValue--;
            SliderBoss.value = healValue;
        }

    }
}
