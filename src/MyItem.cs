using UnityEngine;

public class MyItem : MonoBehaviour {
	/// <summary>
	/// Hides the inherited Object.name, so reading name through MyItem gives this string, not the
	/// object's name.
	/// </summary>
	public string name = "default";
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
