/*
 * Shows the water-phase speed as an image fill and spins the engine blades in proportion to it.
 * SetMaxSpeed must come before SetSpeed, because the fill divides by the stored maximum.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MG6and7
{
    public class SpeedProgressBar : MonoBehaviour
    {
        [SerializeField]
        private RectTransform engineBlades;
        
        [SerializeField]
        private Image progressBar;

        private float maxSpeed;
        private float currSpeed; //for engine blades speed

        private void Update()
        {
            if(currSpeed != 0)
            {
                // The blades turn 20 degrees per second for each unit of speed, so a speed of 5
                // gives 100 degrees per second.
                engineBlades.Rotate(Vector3.forward * (20 * currSpeed * Time.deltaTime));
            }
        }

        public void SetMaxSpeed(float maxSpeed)
        {
            this.maxSpeed = maxSpeed;
        }
        public void SetSpeed(float speed)
        {
            currSpeed = speed;
            progressBar.fillAmount = currSpeed / maxSpeed;
        }

        public void SetEnableVisible(bool isVisible)
        {
            gameObject.SetActive(isVisible);
        }
    }
}
