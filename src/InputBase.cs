using UnityEngine;

public class InputBase : MonoBehaviour {
	
	protected bool focus = false;
	/// <summary>
	/// Reports focus, which only subclasses set.
	/// </summary>
	public bool IsFocused () {
		return focus;
	}
	/// <summary>
	/// Ons the touch down.
	/// </summary>
	/// <param name="point">Point.</param>
	public virtual bool OnTouchDown(Vector2 point) {
		return false;
		
	}
	/// <summary>
	/// Ons the touch up.
	/// </summary>
	/// <param name="point">Point.</param>
	public virtual bool OnTouchUp(Vector2 point) {
		return false;
		
	}
	/// <summary>
	/// Ons the touch move.
	/// </summary>
	/// <param name="point">Point.</param>
	public virtual bool OnTouchMove(Vector2 point) {
		return false;
		
	}
	/// <summary>
	/// Ons the touch exit.
	/// </summary>
	/// <param name="point">Point.</param>
	public virtual bool OnTouchExit(Vector2 point) {
		return false;
		
	}
}
