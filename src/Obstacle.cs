/*
 * Moves the obstacle left each frame at half the absolute speed of the parallax found by the
 * "parallax" tag, and destroys it once its x reaches -12.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    private FreeParallax parallax;
    private float destroyPointX = -12f;

    private void Start()
    {
        parallax = GameObject.FindGameObjectWithTag("parallax").GetComponent<FreeParallax>();
    }

    private void Update()
    {
        transform.Translate(Vector2.left * Mathf.Abs(parallax.Speed) / 2 * Time.deltaTime);

        if (transform.position.x <= destroyPointX)
        {
            Destroy(gameObject);
        }
    }
}
