/*
 * In the editor, when the object is selected, draws a half-transparent red box sized from its
 * BoxCollider2D. The position is captured once in Start, so the box stays there if the object
 * moves.
 */
using UnityEngine;

[ExecuteInEditMode]
public class visibleCollider : MonoBehaviour
{
    BoxCollider2D thisCollider;
    Vector2[] points;
    Vector3 _t;
    void Start()
    {
        thisCollider = GetComponent("BoxCollider2D") as BoxCollider2D;
        _t = thisCollider.transform.position;
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(1f,0,0,.5f);
        Gizmos.DrawCube(_t,new Vector2(thisCollider.size.x, thisCollider.size.y));
    }
}
