/*
 * Moves an active obstacle toward negative Z each physics step at the player's current speed, and
 * hides it once it passes z = -12. Touching the player reports a collision. Activate shows it at a
 * start point, and Deactivate hides it.
 */
using UnityEngine;

namespace MG6and7
{
    public class ObstaclesOnRiver : MonoBehaviour
    {
        public bool IsActive { get; private set; }

        private Rigidbody rigidbody;

        private void Awake()
        {
            rigidbody = GetComponent<Rigidbody>();
        }

        private void FixedUpdate()
        {
            if (IsActive)
            {
                if (rigidbody.position.z < -12)
                {
                    Deactivate();
                }
                // Each step moves it back by speed times step length. For example, a speed of 10
                // with a 0.02 s step moves it 0.2 units.
                rigidbody.position += Vector3.back * (PlayerController.Instance.GetCurrSpeed() * Time.fixedDeltaTime);
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
                PlayerController.Instance.CollisionWitchObstacles();
        }

        public void Activate(Transform startPosition)
        {
            IsActive = true;
            gameObject.SetActive(IsActive);
            // Moves the body to the start point only after the object has been switched on.
            rigidbody.position = startPosition.position;
        }
        public void Deactivate()
        {
            IsActive = false;
            gameObject.SetActive(IsActive);
        }
    }
}
