/*
 * Runs the river minigame: it holds the scroll speed, reads taps, plays voice prompts and switches
 * between the air phase and the water phase. Before landing, mouse releases go to
 * AirplaneLandingOnWater.ClickOnAirplane. After LandingOnWater, they steer the plane through
 * AirplaneController while the speed slowly drops. A collision lifts the plane back into the air
 * and turns input off until its voice lines end. When the speed falls below 18, GameFinish saves
 * progress and switches scenes. Other scripts reach this component through the static Instance.
 */
using System.Collections;
using System.Collections.Generic;
using OBTAVEL_Prototype;                // for scene switching in finish
using UnityEngine;

namespace MG6and7
{
    public class PlayerController : MonoBehaviour
    {
        public AirplaneController airplaneControll;
        public AirplaneLandingOnWater landingOnWater;
        
        [SerializeField]
        private float speed;
     
        [SerializeField]
        private SpeedProgressBar progressSpeedSlider;
     
        private bool isActive;

        private Vector2 firstPressPos;
        
        private bool firstClickInAir = true;
        
        public static PlayerController Instance { get; private set; }

        public float ClickDuration { get; private set; }
        
        public bool IsAirplaneOnWater { get; private set; }
        
        private void Awake()
        {
            Instance = this;
        }
        private void Start()
        {
            StartCoroutine(StartGame());
            
            progressSpeedSlider.SetEnableVisible(false);
            // The bar shows only the speed above 18, the point where DecelerationOfSpeed ends the
            // game. With a speed of 30, the bar's full scale is 12.
            progressSpeedSlider.SetMaxSpeed(speed - 18);
        }
        private void OnDestroy()
        {
            // Cleared so that other scripts do not keep reaching this controller after it is
            // destroyed.
            Instance = null;
        }

         

        private void Update()
        {
            
            // Input stays off until StartGame or KnockUp finishes its voice lines, and it stays
            // off after GameFinish.
            if(!isActive)
            {
                return;
            }

            if(IsAirplaneOnWater)
            {
                DecelerationOfSpeed();
            }
            
            // In hard mode the press position is stored so the release can be turned into a swipe
            // direction.
            if(GetGameMode() && Input.GetMouseButtonDown(0))
            {
                firstPressPos = Input.mousePosition;
            }
            
            if (Input.GetMouseButtonUp(0))
            {
                Vector2 mousePosition = Input.mousePosition;
                
                // Releases reported at or above the top edge of the screen are ignored.
                if(mousePosition.y < Screen.height)
                {
                    if(IsAirplaneOnWater)
                    {
                        if(GetGameMode())
                        {
                            MoveAirplaneHardMode(mousePosition);
                        }
                        else
                        {
                            MoveAirplaneLightMode(mousePosition);
                        }
                    }
                    else
                    {
                        landingOnWater.ClickOnAirplane();

                        if (firstClickInAir)
                        {
                            firstClickInAir = false;
                            PlaySoundDontStop();
                        }
                        
                        // Each air click restarts a reminder that plays four click durations
                        // later, so it sounds only after the player stops tapping for that long.
                        // With 1.5 s pushes, that is 6 s.
                        CancelInvokeSounDontStop();
                        Invoke("PlaySoundDontStop", landingOnWater.ClickDuration * 4);
                    }
                }
            }
        }
        
        public float GetCurrSpeed()
        {
            return speed;
        }
 
        public void LandingOnWater()
        {
            AudioController.PlaySound("water_landing");
            
            IsAirplaneOnWater = true;
            AirplaneTiltDefault();
            CancelInvokeSounDontStop();
            
            progressSpeedSlider.SetEnableVisible(true);
            airplaneControll.EnableParticlesOnWater(true);

            // Started by name so that CollisionWitchObstacles can stop it with StopCoroutine using
            // the same name.
            StartCoroutine("LandingOnWaterAudio");
        }
        public void ActivateControll()
        {
            isActive = true;
        }
        
        public void AirplaneTiltDefault()
        {
            airplaneControll.TiltDefault();
        }
        public void AirplaneTiltDown()
        {
            airplaneControll.TiltDown();
        }

        public void CollisionWitchObstacles()
        {
            // Returns to the air phase. Input stays off until the KnockUp coroutine finishes, and
            // firstClickInAir makes the next air click play the reminder again.
            IsAirplaneOnWater = false;
            firstClickInAir = true;
            isActive = false;
            
            airplaneControll.EnableParticlesOnWater(false);
            progressSpeedSlider.SetEnableVisible(false);
            
            CancelInvoke("PlaySoundRecurrentPhrases");
            StopCoroutine("LandingOnWaterAudio");
            
            landingOnWater.KnockUp();
            airplaneControll.KnockUp();
            StartCoroutine(KnockUp());
        }

        public bool GetGameMode()
        {
            // With no GameManager, Instance is null and reading HardMode throws. The exception is
            // caught, so the game falls back to light mode.
            try
            {
                return GameManager.Instance.HardMode;
            }catch
            {
                return false;
            }
        }

        IEnumerator StartGame()
        {
            float durationSound = PlaySoundStrongWind();
            // Each yield waits for the float PlaySound returns, so the prompts play one after
            // another before control is turned on.
            yield return new WaitForSeconds(durationSound);

            durationSound = PlaySoundTapOnScrean();
            yield return new WaitForSeconds(durationSound);

            ActivateControll();
        }

        IEnumerator LandingOnWaterAudio()
        {
            float durationSound = PlaySoundGreatWeSat();
            
            yield return new WaitForSeconds(durationSound);
            
            durationSound = PlaySoundGoAroundTheObstacles();
            yield return new WaitForSeconds(durationSound);
            
            // After the two landing lines, a random phrase repeats every 7 s, starting 5 s later,
            // until a collision or GameFinish cancels it.
            InvokeRepeating("PlaySoundRecurrentPhrases", 5f, 7f);
        }
        
        private void MoveAirplaneHardMode(Vector2 mousePosition)
        {
            // Steering uses only the sign of the horizontal movement, which normalising does not
            // change. A release with no horizontal movement does nothing.
            if (firstPressPos != Vector2.zero)
            {
                Vector2 vector = new Vector3(mousePosition.x - firstPressPos.x, mousePosition.y - firstPressPos.y);
                vector.Normalize();
                if (vector.x > 0)
                {
                    airplaneControll.MoveRight();
                }
                else if (vector.x < 0)
                {
                    airplaneControll.MoveLeft();
                }
            }
        }
        
        private void MoveAirplaneLightMode(Vector2 mousePosition)
        {
            // Light mode steers toward the side of the tap relative to the plane's screen
            // position. A tap at exactly the same x steers left.
            if(mousePosition.x > Camera.main.WorldToScreenPoint(airplaneControll.transform.position).x)
            {
                airplaneControll.MoveRight();
            }
            else
            {
                airplaneControll.MoveLeft();
            }
        }
        
        private void DecelerationOfSpeed()
        {
            // Hard mode slows by 0.3 per second and light mode by 0.4. From a speed of 30, light
            // mode ends after (30 − 18) / 0.4 = 30 seconds.
            if (GetGameMode())
            {
                speed -= Time.deltaTime * 0.3f;
            }
            else
            {
                speed -= Time.deltaTime * 0.4f;
            }
            
            // Below 18 the speed is set to 0, which also stops the background scrolling.
            // GameFinish then clears isActive, so this runs only once.
            if(speed < 18f)
            {
                speed = 0;
                GameFinish();
            }
            
            progressSpeedSlider.SetSpeed(speed - 18);
        }

        IEnumerator KnockUp()
        {
            float durationSound = PlaySoundWeWereThrownUp();
            yield return new WaitForSeconds(durationSound);
            
            durationSound = PlaySoundTapOnScrean();
            yield return new WaitForSeconds(durationSound);
            
            ActivateControll();
        }
        
        private void GameFinish()
        {
            AudioController.SetMusicVolume(1);
            isActive = false;
            
            CancelInvoke("PlaySoundRecurrentPhrases");
            // Progress is recorded as scene index 6 before Scene12 loads.
            GameManager.Instance.SaveGameProgress(6);
            SceneLoader.Instance.SwitchToScene(Scenes.Scene12);
        }

        ///////////////////////////////////////
        ///      PLAY SOUND METHOD           /
        /////////////////////////////////////

        public float PlaySoundStrongWind()
        {
            return AudioController.PlaySound("pbn-15");
        }
        
        public float PlaySoundTapOnScrean()
        {
            return AudioController.PlaySound("pbn-16");
        }

        public float PlaySoundDontStop()
        {
            return AudioController.PlaySound("prm-70");
        }

        public float PlaySoundGreatWeSat()
        {
            return AudioController.PlaySound("pbr-9");
        }

        public float PlaySoundGoAroundTheObstacles()
        {
            if(GetGameMode())
            {
                return AudioController.PlaySound("pbr-11");
            }
            return AudioController.PlaySound("pbr-10");
        }

        public float PlaySoundRecurrentPhrases()
        {
            // The integer Random.Range excludes its upper bound, so one of the four cases always
            // matches and the final return 1f is not reached.
            int rand = Random.Range(0, 4);
            switch (rand)
            {
                case 0:
                    return AudioController.PlaySound("pbr-12");
                case 1:
                    return AudioController.PlaySound("pbr-13");
                case 2:
                    return AudioController.PlaySound("pbr-14");
                case 3:
                    return AudioController.PlaySound("pbr-15");
            }
            return 1f;
        }

        public float PlaySoundWeWereThrownUp()
        {
            return AudioController.PlaySound("pbn-18");
        }
        
        ///////////////////////////////////////
        ///CANCEL INVOKE & STOP COROUTINE     /
        /////////////////////////////////////
        public void CancelInvokeSounDontStop()
        {
            CancelInvoke("PlaySoundDontStop");
        }
    }
}
