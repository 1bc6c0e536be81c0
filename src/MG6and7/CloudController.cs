/*
 * Animates a storm cloud that drifts back and forth around its starting x and flashes one of two
 * lightning sprites at random intervals. It does this only while its renderer is visible to a
 * camera. Start picks a random direction and fixes the drift bounds. Update checks the lightning
 * timer and then moves the cloud.
 */
using UnityEngine;
using DG.Tweening;

namespace MG6and7
{
    public class CloudController : MonoBehaviour
    {
        public SpriteRenderer mainRendere;
        public Transform lighting1;
        public Transform lighting2;

        public float boundsRotation;
        public float timeDelay;
        
        public float movementSpeed;
        public float movementOffsetX;

        private float timeNextLighting;

        private bool directionRight;

        private Vector2 boundsMovementX;
        
        private void Start()
        {
            SetTimeNextLighting();
            
            if(Random.value < 0.5f)
            {
                directionRight = true;
            }

            boundsMovementX.x = transform.position.x - movementOffsetX;
            boundsMovementX.y = transform.position.x + movementOffsetX;
        }

        private void Update()
        {
            if(!mainRendere.isVisible)
            {
                return;
            }
            
            if(timeNextLighting < Time.time)
            {
                SetTimeNextLighting();
                
                if(Random.value < 0.5f)
                {
                    ShowLighting(lighting1);
                }
                else
                {
                    ShowLighting(lighting2);
                }
            }
            
            Move();
        }
        
        private void ShowLighting(Transform lighting)
        {
            lighting.eulerAngles = Vector3.forward * Random.Range(-boundsRotation, boundsRotation);
            lighting.DOPunchScale(Vector2.one, 1, 1, 1);
            // About one flash in four plays a sound. The integer Random.Range(1, 3) gives 1 or 2
            // for the clip suffix.
            if (Random.value < 0.25)
                AudioController.PlaySound("Lightning" + Random.Range(1, 3));
        }
        
        private void SetTimeNextLighting()
        {
            // The mixed int and float arguments select the float overload, so the next flash comes
            // timeDelay plus or minus 2 seconds from now. With timeDelay 5, that is 3 to 7
            // seconds.
            timeNextLighting = Time.time + timeDelay + Random.Range(-2, 2f);
        }
        
        private void Move()
        {
            // Direction flips only after x has passed a bound, so the cloud can overshoot by one
            // frame's step.
            if((directionRight && transform.position.x > boundsMovementX.y)
                || (!directionRight && transform.position.x < boundsMovementX.x) )
            {
                directionRight = !directionRight;
            }
            
            transform.Translate((directionRight ? Vector3.right : Vector3.left) * (movementSpeed * Time.deltaTime));
        }
    }
}
