using UnityEngine;

/// <summary>
/// Scrolls left at the parallax speed and is destroyed once it passes x = -12.
/// </summary>
public class Scene8Obstacle : MonoBehaviour
{
    private ScrollingBackgroundSpecialEdition parallax;
    private float destroyPointX = -12;

    // Start is called before the first frame update
    void Start()
    {
        // This lookup needs an object tagged "parallax" that carries the scrolling component.
        // Without one, it throws.
        parallax = GameObject.FindGameObjectWithTag("parallax").GetComponent<ScrollingBackgroundSpecialEdition>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector2.left * parallax.speed * Time.deltaTime);
        if (transform.position.x <= destroyPointX)
            Destroy(gameObject);
    }
}
