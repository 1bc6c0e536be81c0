/*
 * Chooses the orthographic camera size from the screen aspect ratio in Awake. Roughly 4:3 screens
 * also shift and rescale the listed Resize objects by their own offsets and scales. Other ratios
 * leave everything unchanged.
 */
using UnityEngine;

public class CameraAspectBehaviour : MonoBehaviour
{

    [Tooltip("Objecs to resize (put Resize.cs script on them)")]
    public Resize[] toResize;
    [Header("Camera Settings")]
    [Tooltip("Camera zoom value for 16:9")]
    public float cameraZoom16_9;
    [Tooltip("Camera zoom value for 4:3")]
    public float cameraZoom4_3;
    [Tooltip("Camera that needed to resize")]
    public Camera camToResize;


    void Awake()
    {
        // The aspect is scaled by 100 and truncated, so 16:9 (1.777…) gives 177 and 4:3 (1.333…)
        // gives 133. The first band matches 166 to 179 and the second matches 130 to 140.
        int ratio = (int) (camToResize.aspect * 100);
        if (ratio == 177 || ratio < 180 && ratio > 165)
        {
            camToResize.orthographicSize = cameraZoom16_9;
        }
        else if (ratio == 133 || ratio <= 140 && ratio >= 130)
        {
            Reposition(toResize);
            Rescale(toResize);
            camToResize.orthographicSize = cameraZoom4_3;
        }
    }



    private void Reposition(Resize[] items)
    {
        foreach (Resize item in items)
        {
            item.transform.localPosition = new Vector3(item.transform.localPosition.x + item.xOffset, item.transform.localPosition.y + item.yOffset, item.transform.localPosition.z);
        }
    }

    private void Rescale(Resize[] items)
    {
        foreach (Resize item in items)
        {
            // A scale value of 0 keeps the object's current scale on that axis.
            if (item.scaleX != 0)
            {
                item.transform.localScale = new Vector3(item.scaleX, item.transform.localScale.y, item.transform.localScale.z);
            }
            if (item.scaleY != 0)
            {
                item.transform.localScale = new Vector3(item.transform.localScale.x, item.scaleY, item.transform.localScale.z);
            }
        }
    }

}
