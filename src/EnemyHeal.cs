/*
 * An enemy that fires at the player while within 10 units horizontally and dies when healValue
 * drops to zero or below. Update runs the range check, then the death check, then a shot gated by
 * the shotRate cooldown. Each hit from a player bullet or contact with the player takes one point
 * off healValue.
 */
using UnityEngine;

public class EnemyHeal : MonoBehaviour {
	public float healValue;
	public Rigidbody2D bulletE;
	public Transform shotHere;
	public float ForceX;
	public float ForceY;

	private Animator anim;

	public GameObject bum;
	public AudioSource audioEnemy;
	private bool canShot;
	private bool isDie;
	/// <summary>
	/// Compared against Time.time, so the first shot comes no earlier than half a second into play.
	/// </summary>
	private float nextShot = 0.5f;	//Tg cho phép bắn tiếp theo
	public float shotRate = 1f;   //tần số bắn
	public GameObject player;
	// Use this for initialization
	void Start () {
		anim=GetComponent<Animator>();
		anim.SetBool("isDie",false);
		canShot = false;
		isDie = false;
		player = PlayerController.Instance.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if (Mathf.Abs (transform.position.x - player.transform.position.x) <= 10f && !isDie) {
						canShot = true;
				}
		if (Mathf.Abs (transform.position.x - player.transform.position.x) > 10f) {
			canShot = false;
				}
		if (healValue <= 0f) {
			makeDead();
				}
		if ((Time.time > nextShot) && (shotHere != null) && canShot) {
						// With shotRate 1, the enemy fires at most once a second while in range.
						nextShot = Time.time + shotRate;
						Rigidbody2D bullet1 = Instantiate (bulletE, shotHere.position, Quaternion.Euler (0, 0, 0));
				bullet1.AddForce (new Vector2 (ForceX, ForceY),ForceMode2D.Impulse);
		// Bullets with no horizontal force get an extra impulse toward the player. For example, a
		// player 4 units to the right at a deltaTime of 0.02 adds 4×0.02×50 = 4 on x, so the push
		// depends on frame time.
		if(ForceX==0){
			Vector2 e =(player.transform.position- transform.position) ;
			bullet1.AddForce (e*Time.deltaTime * 50, ForceMode2D.Impulse);
		}
				}

	}
	void makeDead(){
		audioEnemy.Play();
		isDie=true;
		canShot = false;
		// Spawns the bum effect at the enemy's spot before the enemy object is destroyed.
		Instantiate (bum,transform.position,Quaternion.identity);
		Destroy(gameObject);
	}
	void OnTriggerEnter2D (Collider2D other)
	{

		if (other.gameObject.tag == "bulletP") {
			Destroy(other.gameObject );
			healValue--;
		} 
			if (other.gameObject.tag == "Player"){
				
			healValue--;
		}
	}
}
