// Working replacement for EasyTouch (Asset Store package, no registry serves it): each frame it reads the
// stand-in's Input (one finger), picks the object under the finger (Physics2D at the touch's world point,
// then the 3D boxes) and raises On_TouchStart, On_TouchDown (each later frame held, with actionTime),
// On_TouchUp, On_SimpleTap (a short touch that did not move) and On_Swipe (each frame it moves, direction from the start).
using UnityEngine;

public class Gesture
{
    public GameObject pickedObject;
    public Vector2 position, startPosition;
    public float actionTime;
    public EasyTouch.SwipeDirection swipe;
    public Vector3 GetTouchToWorldPoint(float z) => Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, z));
}

public class EasyTouch : MonoBehaviour
{
    public enum SwipeDirection { None, Left, Right, Up, Down }
    public delegate void TouchHandler(Gesture gesture);
    public static event TouchHandler On_TouchStart, On_TouchDown, On_TouchUp, On_SimpleTap, On_Swipe;

    const float swipeDistance = 20, tapTime = 1;
    static bool touching;
    static GameObject picked;
    static Vector2 start;
    static float startTime;

    public static GameObject GetCurrentPickedObject(int finger) => Pick(Input.mousePosition);
    public static void ResetTouch(int finger) => touching = false;

    static GameObject Pick(Vector2 screen)
    {
        Camera cam = Camera.main;
        if (cam == null) return null;
        Collider2D c = Physics2D.OverlapPoint(cam.ScreenToWorldPoint(screen));
        if (c != null) return c.gameObject;
        return Physics.Raycast(cam.ScreenPointToRay(screen), out RaycastHit hit) ? hit.collider.gameObject : null;
    }

    void OnEnable() { Host.BeforeUpdate -= Process; Host.BeforeUpdate += Process; Host.Reset -= Clear; Host.Reset += Clear; }
    void OnDisable() => Host.BeforeUpdate -= Process;
    static void Clear() { On_TouchStart = On_TouchDown = On_TouchUp = On_SimpleTap = On_Swipe = null; touching = false; }

    static Gesture Make(Vector2 position) => new Gesture
    {
        pickedObject = picked, position = position, startPosition = start, actionTime = Time.unscaledTime - startTime,
        swipe = Direction(position - start)
    };

    static SwipeDirection Direction(Vector2 d) =>
        d.magnitude < swipeDistance ? SwipeDirection.None : Mathf.Abs(d.x) >= Mathf.Abs(d.y) ? (d.x > 0 ? SwipeDirection.Right : SwipeDirection.Left) : (d.y > 0 ? SwipeDirection.Up : SwipeDirection.Down);

    static void Process()
    {
        Vector2 position = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            touching = true;
            start = position;
            startTime = Time.unscaledTime;
            picked = Pick(position);
            On_TouchStart?.Invoke(Make(position));
            return;
        }
        if (!touching) return;
        Gesture g = Make(position);
        if (Input.GetMouseButton(0))
        {
            On_TouchDown?.Invoke(g);
            if (position != Input.LastPosition && g.swipe != SwipeDirection.None) On_Swipe?.Invoke(g);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            touching = false;
            On_TouchUp?.Invoke(g);
            if (g.swipe == SwipeDirection.None && g.actionTime < tapTime) On_SimpleTap?.Invoke(g);
        }
    }
}
