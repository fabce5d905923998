using UnityEngine;

public class DestroyME : MonoBehaviour {
	public float aliveTime;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Called every frame; the object goes about aliveTime seconds after its first Update.
		Destroy (gameObject, aliveTime);
	}
}
