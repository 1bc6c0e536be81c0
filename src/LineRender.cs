using UnityEngine;

/// <summary>
/// Draws a two-point line from this object to node, converted to local space.
/// </summary>
public class LineRender : MonoBehaviour {

    public Transform node;
    public int sortingLayer;
    private LineRenderer lineRenderer;
    private Vector2 end;

    void Awake()
    {
	    lineRenderer = GetComponent<LineRenderer> ();
	    lineRenderer.sortingLayerID = SortingLayer.NameToID("Default");
	    lineRenderer.sortingOrder = sortingLayer;
    }

    void Update ()
    {
	    // worldToLocalMatrix converts the node's world position into this transform's space, where
	    // this object stands at the origin.
	    end = transform.worldToLocalMatrix.MultiplyPoint(node.position);
	    
	    lineRenderer.SetPosition(0, Vector3.zero);
	    lineRenderer.SetPosition(1, end);
    }
}
