// Working replacement for Free Parallax (Asset Store package, no registry serves it): Speed scrolls the elements
// of its child layers (positive Speed to the left, each layer at its ratio) and wraps them round, so elements come by again.
using System.Collections.Generic;
using UnityEngine;

public class FreeParallax : MonoBehaviour
{
    public float Speed;
    /// <summary>Each child layer's share of Speed, in world units a second per unit of Speed; a missing one is 1.</summary>
    public List<float> layerSpeeds = new List<float>();
    /// <summary>How wide the strip is that elements wrap round, centred on the parallax.</summary>
    public float wrapWidth = 40;

    void Update()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            float step = Speed * (i < layerSpeeds.Count ? layerSpeeds[i] : 1) * Time.deltaTime;
            foreach (Transform element in transform.GetChild(i))
            {
                Vector3 p = element.localPosition;
                p.x -= step;
                if (p.x < -wrapWidth / 2) p.x += wrapWidth;
                else if (p.x > wrapWidth / 2) p.x -= wrapWidth;
                element.localPosition = p;
            }
        }
    }
}
