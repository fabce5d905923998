using UnityEngine;

public class Enemydown : MonoBehaviour {
	public GameObject player;
	private Rigidbody2D rb;
	public float lowY;
	// Use this for initialization
	void Start () {
		player = PlayerController.Instance.gameObject;
		rb=GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
		// Starts falling once it is at most 5 units ahead of the player on x, including after
		// being passed.
		if (transform.position.x-player.transform.position.x <= 5f) {
			rb.isKinematic = false;		
				}
		if (transform.position.y<=lowY) {
			Destroy (gameObject);
				}
	}
}
