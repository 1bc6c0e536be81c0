/*
 * Base type for tappable obstacles; Scene12Controller calls Tap on them.
 */
using UnityEngine;

public abstract class ObstaclesInJungle : MonoBehaviour {

	protected abstract void Start();

	public abstract void Tap();
}
