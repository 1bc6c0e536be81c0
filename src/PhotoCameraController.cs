/*
 * Switches the camera-view UI on and off. Click alternates between showing the diaphragm and
 * hiding the overlay, based on alreadyClicked. StartHunt shows the overlay, sets alreadyClicked so
 * the next Click hides it again, and deactivates this object. In hard mode, flashLoading follows
 * the overlay.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using DG.Tweening;
using UnityEngine.UI;

public class PhotoCameraController : MonoBehaviour
{
    [Tooltip("Object with diaphragm animation")]
    public GameObject cameraDiaphragm;

    [Tooltip("Camera screen overlay")]
    public GameObject cameraOverlay;

    [Tooltip("GameObject with white sprite")]
    public GameObject flashLoading;

    [Tooltip("Shader with chromatic aberration effect")]
    public VignetteAndChromaticAberration cameraEffect;

    [Tooltip("Camera button")]
    public RectTransform camButton;

    /// <summary>
    /// Decides whether the next Click opens the diaphragm or turns the camera off.
    /// </summary>
    private bool alreadyClicked;

    public void CameraOn()
    {
        cameraOverlay.SetActive(true);

        if (GameManager.Instance.HardMode)
        {
            flashLoading.SetActive(true);
        }
    }

    public void CameraOff()
    {
        cameraOverlay.SetActive(false);
        if (GameManager.Instance.HardMode)
        {
            flashLoading.SetActive(false);
        }
    }

    public void Click()
    {
        if (alreadyClicked)
        {
            alreadyClicked = false;
            CameraOff();
        }
        else
        {
            alreadyClicked = true;
            cameraDiaphragm.SetActive(true);
        }
    }

    public void StartHunt()
    {
        CameraOn();
        alreadyClicked = true;
        gameObject.SetActive(false);
    }
}
