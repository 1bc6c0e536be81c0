using UnityEngine;

public class SpeedCalculator : MonoBehaviour 
{
    public float GetSpeed(Vector2 aPoint, Vector2 bPoint, float time)
    {
        // Distance per unit of time; time must be nonzero. Points 3 apart over 0.5 give 6.
        float speed = Vector2.Distance(aPoint, bPoint) / time;

        return speed;
    }
}
