/*
 * Each frame, puts the LineRenderer's second point at the node's position converted into this
 * object's local space; in Scene16 the line draws at sorting order -1.
 */
using UnityEngine;

public class Rope : MonoBehaviour
{
    public Transform node;
    private LineRenderer lineRenderer;
    private Vector2 end;
    
    private void Awake()
    {
        lineRenderer = GetComponent<LineRenderer>();
    }

    private void Update()
    {
        if (Application.loadedLevelName == "Scene16")
        {
            lineRenderer.sortingOrder = -1;
        }

        end = transform.worldToLocalMatrix.MultiplyPoint(node.position);
        lineRenderer.SetPosition(1, end);
    }
}
