using UnityEngine;

public class SpeedCalculator : MonoBehaviour 
{
    public float GetDuration(Vector2 aPoint, Vector2 bPoint, float speed)
    {
        // Seconds to cover the distance at speed, which must be nonzero: 3 apart at 0.5 take 6.
        return Vector2.Distance(aPoint, bPoint) / speed;
    }
}
