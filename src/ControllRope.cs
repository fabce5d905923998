/*
 * A platform that moves back and forth between posH2 and posH1 at moveSpeed. When posH3 is set, it
 * mirrors its sprite at each end. Without posH1 it stays still until the player touches it. One
 * second after that it stops being kinematic, so physics drops it. When the player leaves it, the
 * player is unparented, which undoes the parenting InputManager does on "rope" contact.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControllRope : MonoBehaviour {
	public GameObject player;
	public Transform posH1,posH2,posH3;
	public float moveSpeed;
	private Transform posH;
	bool triger;
	Rigidbody2D rb;
	// Use this for initialization
	void Start () {
		// Movement starts toward posH2. The waypoints are detached so they stay fixed in the world
		// while this object moves.
		posH = posH2;
		if (posH1 != null) {
			posH1.parent = null;
			posH2.parent = null;
		}
		triger = false;
		player = PlayerController.Instance.gameObject;
		rb=GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
		if (posH1 != null) {
			transform.position = Vector3.MoveTowards (transform.position, posH.position, Time.deltaTime * moveSpeed);
			// The exact equality works because MoveTowards lands exactly on the target once it is
			// within one step. When the object arrives, it switches targets.
			if (transform.position == posH2.position) {

				posH = posH1;
				if(posH3!=null){
					flip();
				}
			}

				if (transform.position == posH1.position) {
					posH = posH2;
					if(posH3!=null){
						flip();
					}
				}

		}
		if (posH1 == null && triger==true) {
			
			StartCoroutine(down ());

		}
	}
	void flip()
	{
		transform.localScale=new Vector3(-transform.localScale.x,transform.localScale.y,transform.localScale.z);
	}
	void OnCollisionEnter2D (Collision2D other)
	{
		if (other.gameObject.tag == "Player") {
						triger = true;
				}
	}
	IEnumerator down ()
	{
		yield return new WaitForSeconds (1f);
		rb.isKinematic =false;
	}
	void OnCollisionExit2D (Collision2D other)
	{
		if (other.gameObject.tag == "Player") {
			player.gameObject.transform.parent=null ;
		}
	}
}
