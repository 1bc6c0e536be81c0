/*
 * Wraps AudioController.Release in a public method on a component.
 */
using UnityEngine;

public class AudioRelease : MonoBehaviour {

    public void RealeseSoudns ()
    {
        AudioController.Release();

    }
}
