using UnityEngine;

/// <summary>
/// Empty behaviour with no logic.
/// </summary>
public class Cartoon9_1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
