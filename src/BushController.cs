/*
 * Once the shared obstacle counter reaches obstacleCountToOff, slides the bush to x = mooveTo over
 * two seconds, only once.
 */
using UnityEngine;
using DG.Tweening;

public class BushController : MonoBehaviour {
	public int obstacleCountToOff;
	public float mooveTo;
	private bool bushOff;
	// Update is called once per frame
	void Update () {
		if (GameManager.Instance.ObstacleCountScene18 == obstacleCountToOff && !bushOff){
			bushOff = true;
			transform.DOMoveX(mooveTo,2f);
		}
	}
}
