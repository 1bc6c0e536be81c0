/*
 * Forwards overlay events: turning the overlay on starts the camera's hunt, and turning it off
 * deactivates this object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class DiaphragmConroller : MonoBehaviour
{
    public PhotoCameraController cameraScript;

    public void OverlayOn()
    {
        cameraScript.StartHunt();
    }

    public void OverlayOff()
    {
        gameObject.SetActive(false);
    }
}
