using UnityEngine;

public class LoadingScenesControll : MonoBehaviour {
	
	public string NextScenes;
	private float countTime = 5f;
	// Use this for initialization
	void OnEnable () {
		countTime = 5f;
	}
	
	// Update is called once per frame
	void Update () {
		// Uses unscaled time because MenuDemoControl sets timeScale to 0 before enabling this
		// object.
		countTime -= Time.unscaledDeltaTime;
		if (countTime <= 0f) {
			// A large value, so Next fires only once while the load is pending.
			countTime = 150f;
			Next();
		}
	}
	
	private void Next()
	{
		Time.timeScale = 1;
		Application.LoadLevel(NextScenes);
	}
}
