/*
 * Rotates by rotation degrees per second on each axis, independent of frame rate.
 */
using UnityEngine;

public class SOmobileFX_Rotate : SOmobileFX_Abstract {
    public Vector3 rotation;

    void Update () {
        singleTransform.Rotate(rotation * Time.deltaTime);
    }

}
