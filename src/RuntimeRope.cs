using UnityEngine;

/// <summary>
/// Hangs the actor from one rope per anchor: an object tagged chainHolder at the anchor, whose
/// DistanceJoint2D keeps the actor within the rope's length, drawn by Rope's LineRenderer.
/// </summary>
public class RuntimeRope : MonoBehaviour
{
    public Rigidbody2D actor;
    public Transform[] anchors;

    void Start()
    {
        CreateAllRopes();
    }

    public void CreateAllRopes()
    {
        foreach (Transform anchor in anchors)
        {
            GameObject rope = new GameObject(anchor.name + "Rope");
            rope.tag = "chainHolder";
            rope.transform.position = anchor.position;
            // The joint's own body stays put at the anchor.
            rope.AddComponent<Rigidbody2D>().isKinematic = true;

            DistanceJoint2D joint = rope.AddComponent<DistanceJoint2D>();
            joint.connectedBody = actor;
            // Tied to the actor's origin, at its present distance.
            joint.autoConfigureConnectedAnchor = false;
            joint.distance = Vector2.Distance(anchor.position, actor.transform.position);
            joint.maxDistanceOnly = true;

            // Rope draws the line in its own space: point 0 at the anchor, point 1 at the actor.
            LineRenderer line = rope.AddComponent<LineRenderer>();
            line.useWorldSpace = false;
            line.positionCount = 2;
            rope.AddComponent<Rope>().node = actor.transform;
        }
    }
}
