/*
 * Sets the sprite's scale from where its z lies inside a segment, and only while the sprite is
 * visible. The scale is zero at the far end and grows toward the near end.
 */
using UnityEngine;

namespace MG6and7
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class ShowSpriteByDistance : MonoBehaviour
    {
        [SerializeField]
        private Vector2 activeSegmentZ;

        private SpriteRenderer mainRenderer;

        private float multipplayerDistance;

        private void Awake()
        {
            mainRenderer = GetComponent<SpriteRenderer>();
        }
        
        private void Start()
        {
            // Uses the x scale taken at Start. With segment (10, 20) and scale 2, the divisor is
            // 20, so z = 10 gives 0.5.
            multipplayerDistance = (activeSegmentZ.y - activeSegmentZ.x) * transform.localScale.x;
        }
        
        private void Update()
        {
            if(mainRenderer.isVisible)
            {
                // Scales only inside the segment. With segment (10, 20) and scale 1, z = 15 gives
                // (20 − 15) / 10 = 0.5.
                if(transform.position.z > activeSegmentZ.x)
                {
                    if(transform.position.z < activeSegmentZ.y)
                    {
                        transform.localScale = Vector2.one * ((activeSegmentZ.y - transform.position.z) / multipplayerDistance);
                    }
                }
            }
        }
    }
}
