/*
 * Holds a fade flag and references to a plane and its controller.
 */
using UnityEngine;

public class ShadowScaler : MonoBehaviour
{
    private bool fade = true;

    public Transform plane;
    public PlaneController planeController;
}
