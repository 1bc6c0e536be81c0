/*
 * Holds a reference to an actor Transform, with empty enable and disable handlers.
 */
using UnityEngine;
using DG.Tweening;

public class Scene15Actor : MonoBehaviour 
{

	public Transform actor;

	void OnEnable () 
	{
	}

	void OnDisable () 
	{
	}

}
