/*
 * Base for obstacles: subclasses supply Start, DestroyObstacle and CollisionEffect.
 */
using UnityEngine;

public abstract class ObstacleAbstract : MonoBehaviour
{
	protected abstract void Start();
	public abstract void DestroyObstacle();
	protected abstract void CollisionEffect();
	/// <summary>
	/// Subscribing on enable and unsubscribing on disable means only active obstacles react to
	/// touches.
	/// </summary>
	private void OnEnable()
	{
		EasyTouch.On_TouchStart += Tap;
	}
	private void OnDisable()
	{
		EasyTouch.On_TouchStart -= Tap;
	}
	void Tap(Gesture gesture)
	{
        if (gesture.pickedObject == null) return;
		// Each enabled obstacle receives every touch, so this check limits the response to the one
		// actually tapped.
		if (gesture.pickedObject.CompareTag("obstacle") && gesture.pickedObject == this.gameObject)
		{
			AudioController.PlaySound("zalet");
			DestroyObstacle();
		}
	}
}
