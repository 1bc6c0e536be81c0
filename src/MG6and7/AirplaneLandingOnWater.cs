/*
 * Controls the airplane's height before it lands on water. A click pushes it down for a limited
 * time, and otherwise wind carries it back up to maxHeight, while the pitch follows the height.
 * Start picks the click duration, fall speed and wind speed from the game mode. Reaching y = 0
 * while pushed down hands over to PlayerController.LandingOnWater, and from then on Update does
 * nothing while IsAirplaneOnWater is true.
 */
using UnityEngine;
using DG.Tweening;

namespace MG6and7
{
    public class AirplaneLandingOnWater : MonoBehaviour
    {
        public Transform mainTransform;
        [SerializeField] private float maxAngleCamera = 20;
        public float maxHeight = 100;

        private float fallStrength;
        private float clickDuration;
        private float windStrength = 3;
        
        private bool pushDown;

        private bool isMaxHeight = true;
        
        private void Start()
        {
            AudioController.PlayMusic("engine");
            AudioController.SetMusicVolume(0.2f);
            
            Vector3 currPos = mainTransform.position;
            currPos.y = maxHeight;
            mainTransform.position = currPos;
            RotateCameraByHeight();

            isMaxHeight = true;
            
            // Hard mode gives shorter pushes (0.8 s instead of 1.5 s), a slower fall and stronger
            // wind, so it takes more clicks to reach the water.
            if (PlayerController.Instance.GetGameMode())
            {
                clickDuration = 0.8f;
                fallStrength = 8f;
                windStrength = 4f;
            }
            else
            {
                clickDuration = 1.5f;
                fallStrength = 10f;
                windStrength = 3f;
            }
        }
        private void Update()
        {
            if(PlayerController.Instance.IsAirplaneOnWater)
            {
                return;
            }

            if(pushDown) //push down to water
            {
                Vector3 currPos = mainTransform.position;
                currPos -= Vector3.up * (fallStrength * Time.deltaTime);
                
                // Clamps at the water surface and cancels the pending Stabilization call before
                // the landing is reported.
                if(currPos.y < 0)
                {
                    currPos.y = 0;
                    pushDown = false;
                    
                    CancelInvoke("Stabilization");
                    PlayerController.Instance.LandingOnWater();
                }
                
                mainTransform.position = currPos;
                RotateCameraByHeight();
            }else if(!isMaxHeight) //moving up by wind
            {
                mainTransform.position += Vector3.up * (Time.deltaTime * windStrength );
                RotateCameraByHeight();
                
                // The tap prompt plays only once per climb, because isMaxHeight stays true until
                // the next click clears it.
                if(mainTransform.position.y > maxHeight)
                {
                    isMaxHeight = true;
                    PlayerController.Instance.PlaySoundTapOnScrean();
                }
            }
        }

        public float ClickDuration => clickDuration; //for airplane controller 
        
        public void ClickOnAirplane()
        {
            PlayerController.Instance.AirplaneTiltDown();
            
            isMaxHeight = false;
            pushDown = true;
            
            CancelInvoke("Stabilization");
            // Restarting the timer makes each click extend the dive to clickDuration seconds after
            // that click. Stabilization then ends the dive.
            Invoke("Stabilization", clickDuration);
        }
        public void KnockUp()
        {
            // Tweens the height to a quarter of maxHeight over one second. With maxHeight 100, the
            // plane rises toward 25 after a collision.
            mainTransform.DOMoveY(maxHeight / 4, 1, false);
        }
        private void Stabilization()
        {
            pushDown = false;
            PlayerController.Instance.AirplaneTiltDefault();
        }
        private void RotateCameraByHeight() //from 0 - 20 | 0 - 100
        {
            // Pitch scales linearly with height. With maxAngleCamera 20 and maxHeight 100, y = 50
            // gives 10 degrees about the local x axis.
            float offestByAngle_01 = mainTransform.position.y / maxHeight;
            float angle = maxAngleCamera * offestByAngle_01;
            
            mainTransform.localEulerAngles = Vector3.right * angle;
        }
    }
}
