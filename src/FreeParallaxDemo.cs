/*
 * Gives every non-null cloud a constant rightward Rigidbody2D velocity of 0.1 units per second at
 * start.
 */
using UnityEngine;

public class FreeParallaxDemo : MonoBehaviour {
	
	public FreeParallax parallax;
	public GameObject[] cloud;
	
	// Use this for initialization
	void Start () {
		for(int i = 0; i < cloud.Length; i++)
		{
			if(cloud[i] != null)
			{
				cloud[i].GetComponent<Rigidbody2D>().velocity = new Vector2(0.1f, 0);
			}
		}
	}
	
	void Update () {
	
	}
}
