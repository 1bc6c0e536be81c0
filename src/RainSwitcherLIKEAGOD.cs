/*
 * Starts rain music at half volume and flips this object between a raised pose and a lowered pose
 * on each StwichRaine call.
 */
using UnityEngine;

public class RainSwitcherLIKEAGOD : MonoBehaviour {
    private bool switched = false;

	private Vector3 upPosition = new Vector3(0f, 6f, 0f);
	private Vector3 downPosition  = new Vector3(0f, -8f, 0f);

	private Vector3 upRotation = new Vector3(90f, 270f, 270f);
	private Vector3 downRotation = new Vector3(-90f, 270f, 270f);	

	void Start () 
	{
		AudioController.PlayMusic("drain");
        AudioController.SetMusicVolume(0.5f);
    }

    public void StwichRaine()
    {
        // Since switched starts false, the first call moves the object to the upper position.
        if (switched == true)
        {
            switched = false;
            transform.position = downPosition;
            transform.rotation = Quaternion.Euler(downRotation);
        }
        else
        {
            switched = true;
            transform.position = upPosition;
            transform.rotation = Quaternion.Euler(upRotation);
        }
    }
}
