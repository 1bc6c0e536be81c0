/*
 * Moves this object along x each frame by Direction × Speed × deltaTime. Direction starts at -1,
 * so the initial motion is toward negative x.
 */
using UnityEngine;

public class PositionToSpeedConverter : MonoBehaviour
{
    private float speed;
    private int direction = -1;

    void Update()
    {
        transform.position += new Vector3(Direction * speed * Time.deltaTime, 0, 0);
    }

    public float Speed
    {
        get { return speed; }
        set{speed=value;}
    }

    public int Direction
    {
        get { return direction; }
        set { direction = value; }
    }
    
}
