using UnityEngine;

public class BaseController : MonoBehaviour {

	public GameObject self;

	/// <summary>
	/// Empty hooks for subclasses to override.
	/// </summary>
	public virtual void Init () {

	}


	/// <summary>
	/// Processing Input
	/// </summary>

	public virtual void Process () {

	}
	/// <summary>
	/// Release this instance.
	/// </summary>

	public virtual void Release () {

	}
}
