using UnityEngine;

/// <summary>
/// Cuts every rope (tag chainHolder) that the finger's path crosses between two frames.
/// </summary>
public class RopeCutter : MonoBehaviour
{
    public delegate void RopeCuttedHandler();
    public event RopeCuttedHandler OnRopeCutted;

    private Vector2 lastPoint;

    void Update()
    {
        if (!Input.GetMouseButton(0)) return;

        Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (!Input.GetMouseButtonDown(0))
        {
            foreach (GameObject rope in GameObject.FindGameObjectsWithTag("chainHolder"))
            {
                // A rope's line runs from its anchor to the node it holds.
                if (Crosses(lastPoint, point, rope.transform.position, rope.GetComponent<Rope>().node.position))
                {
                    Destroy(rope);
                    OnRopeCutted();
                }
            }
        }
        lastPoint = point;
    }

    // Segments ab and cd cross when the ends of each lie on opposite sides of the other.
    static bool Crosses(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
    {
        return Side(a, b, c) * Side(a, b, d) < 0 && Side(c, d, a) * Side(c, d, b) < 0;
    }

    static float Side(Vector2 a, Vector2 b, Vector2 p)
    {
        return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
    }
}
