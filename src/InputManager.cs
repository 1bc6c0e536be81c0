using UnityEngine;

/// <summary>
/// Hands the finger (the mouse) to the InputBase receivers in the scene: touch down, move and up
/// at its world point.
/// </summary>
public class InputManager : MonoBehaviour {

	public static InputManager Instance;
	private Vector3 lastPosition;

	void Awake () {
		Instance = this;
	}

	public void Process () {
		Vector2 point = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		if (Input.GetMouseButtonDown (0))
			Send (receiver => receiver.OnTouchDown (point));
		else if (Input.GetMouseButton (0) && Input.mousePosition != lastPosition)
			Send (receiver => receiver.OnTouchMove (point));
		else if (Input.GetMouseButtonUp (0))
			Send (receiver => receiver.OnTouchUp (point));
		lastPosition = Input.mousePosition;
	}

	// The first receiver that takes the touch (returns true) keeps it from the rest.
	void Send (System.Func<InputBase, bool> touch) {
		foreach (InputBase receiver in FindObjectsOfType<InputBase> ())
			if (touch (receiver))
				return;
	}
}
