/*
 * Plays hint voices as the shared obstacle counter falls. At the lian count it shows the knife; at
 * the brick or rocks count it hides it. Each step fires only once.
 */
using UnityEngine;

public class SoundHelp : MonoBehaviour {

	public GameObject knife;
	public int lian;
	public int brick;
	public int rocks;
	private bool lianComplete;
	private bool brickComplete;
	private bool rocksComplete;
	// Update is called once per frame
	void Update () {
		// The three checks are independent, so thresholds set to the same value all fire in one
		// frame.
		if (GameManager.Instance.ObstacleCountScene18 == lian && !lianComplete){
			knife.SetActive(true);
			lianComplete = true;
			AudioController.PlaySound("pbr-28");
		}
		if (GameManager.Instance.ObstacleCountScene18 == brick && !brickComplete){
			knife.SetActive(false);
			brickComplete = true;
			AudioController.PlaySound("pbr-30");
		}
		if (GameManager.Instance.ObstacleCountScene18 == rocks && !rocksComplete){
			knife.SetActive(false);
			rocksComplete = true;
			AudioController.PlaySound("pbr-29");
		}
	}
}
