/*
 * Runs the tap-to-accelerate take-off minigame for a plane. Every frame the plane is placed at the
 * follow camera's position plus cameraFollowOffset and a tweened x offset. Each accepted tap adds
 * speed to the shared PositionToSpeedConverter and restarts a delayed decay coroutine. When speed
 * nears maxSpeed, the slider stops and the take-off coroutine runs. It ramps speed up, moves the
 * plane off-screen by lerping the offset, then loads the map scene after a voice clip. Restart and
 * take-off both work by animating cameraFollowOffset.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using OBTAVEL_Prototype;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlaneController : MonoBehaviour
{
    [Tooltip("Engine audiosourse"), SerializeField]
    public AudioSource engine;
    [Tooltip("Camera for following"), SerializeField]
    public Camera followCamera;
    [Tooltip("Position to speed converter script link"), SerializeField]
    public PositionToSpeedConverter speedControll;
    [Tooltip("GUI canvas"), SerializeField]
    public CanvasGroup gui;
    [Tooltip("Slider script link"), SerializeField]
    public SliderScript slider;
    

    [Header("Plaine Setting")]
    [Tooltip("Coefficient for seed dec."), Range(0.1f, 1f), SerializeField]
    public float speedDecrimentCoeff;
    [Tooltip("Slow down plane delay"), SerializeField]
    public float slowdownDelay;
    [Tooltip("Coefficient for seed inc."), SerializeField]
    public float speedUpCoeff;
    [Tooltip("Max plane speed"), SerializeField]
    public float maxSpeed;
    [Tooltip("Air resistance"), SerializeField]
    public SpriteRenderer airResistanceSprite;

    public ParticleSystem smoke;

    /// <summary>
    /// Holds the running decay coroutine so a new tap can stop it before starting a fresh one.
    /// </summary>
    private IEnumerator ReSpeedDown;
    private Vector3 cameraFollowOffset = new Vector3(0f, 0f, 0f);

    private bool speedReached;
    private bool restartPlane;

    private bool takeOff;

    private float planeXpos;
    private float planeXposOffset = 0;
    private float planeYpos;
    /// <summary>
    /// Target for the tap nudge on x. PlaneRestartCr negates it, so after a restart taps push the
    /// plane the other way.
    /// </summary>
    private float planeXposOffsetConst = -3;

    private float speedUpScrewCoef;

    /// <summary>
    /// Counts accepted taps. The sound at 2 plays once, because the counter is never reset.
    /// </summary>
    private int secondTap;

    public bool TakeOff
    {
        get { return takeOff; }
        set { takeOff = value; }
    }

    public float SpeedUpScrewCoef
    {
        get { return speedUpScrewCoef; }
        set { speedUpScrewCoef = value; }
    }

    /// <summary>
    /// Taps are handled only after this subscribes; OnDisable removes the handler.
    /// </summary>
    public void StartMinigame()
    {
        EasyTouch.On_TouchStart += OnTap;
    }

    private void OnDisable()
    {
        EasyTouch.On_TouchStart -= OnTap;
    }

    void Start()
    {
        AudioController.PlayStream(engine, null, true);
        GameModeSettingsChooser();

        planeXpos = transform.localPosition.x;
        planeYpos = transform.localPosition.y;
        // z of 10 keeps the plane ten units in front of the camera along z.
        cameraFollowOffset = new Vector3(planeXpos, planeYpos, 10);
    }

    void Update()
    {
        SpeedToAirResistanse();
        // Recomputed every frame, so the plane stays locked to the camera. Any motion comes from
        // changing the offsets.
        transform.position=new Vector3(followCamera.transform.position.x+cameraFollowOffset.x+planeXposOffset,followCamera.transform.position.y+cameraFollowOffset.y,followCamera.transform.position.z+cameraFollowOffset.z);
    }

    void OnTap(Gesture gesture)
    {
        // Taps that hit no object are ignored.
        if (gesture.pickedObject == null)
            return;
        if (gesture.pickedObject.CompareTag("plane"))
        {
            if (speedControll.Speed < maxSpeed)
            {
                // Taps are ignored once take-off has begun or while a restart is running.
                if (speedReached==false&& restartPlane==false)
                {
                    // Kills the running nudge tweens so the new one starts from the current offset
                    // rather than fighting an old tween.
                    DOTween.Kill("offsetX", false);
                    secondTap++;
                    if (secondTap==2)
                    {
                        AudioController.PlaySound("prm-10");
                    }
                    speedControll.Speed += speedUpCoeff;
                    // Restarting the coroutine means decay begins only slowdownDelay seconds after
                    // the most recent tap.
                    if (ReSpeedDown != null)
                        StopCoroutine(ReSpeedDown);
                    ReSpeedDown = SpeedDown(slowdownDelay);
                    StartCoroutine(ReSpeedDown);
                    // Briefly spins the propeller three times faster, easing back to normal over
                    // one second.
                    DOVirtual.Float(3f, 1f, 1f, (a) =>
                    {
                        SetspeedUpScrewCoef(a);
                    });


                    //offsetX
                    DOVirtual.Float(planeXposOffset, planeXposOffsetConst, 2f, (a) =>
                    {
                        SetPlaneXoffset(a);
                    }).OnComplete(()=>
                    {
                        DOVirtual.Float(planeXposOffset, 0f, 3f, (a) =>
                        {
                            SetPlaneXoffset(a);
                        }).SetId("offsetX");
                    }).SetId("offsetX");
                    
                }
               
            }
        }
        // Runs for any tap that picked an object. The threshold sits 0.5 below the cap: with
        // maxSpeed 10, reaching 9.5 triggers take-off.
        if (speedControll.Speed >= maxSpeed-0.5f && speedReached==false)
        {
            slider.StopaCr();
            speedReached = true;
            if (ReSpeedDown != null)
                StopCoroutine(ReSpeedDown);
            PlaneTakeOff(2f, true, false);
        }

    }
    void SetspeedUpScrewCoef(float value)
    {
        speedUpScrewCoef = value;
    }
    void SetPlaneXoffset(float value)
    {
        planeXposOffset = value;
    }
    /// <summary>
    /// Subtracts speedDecrimentCoeff once per frame after the delay, then snaps to zero. For
    /// example, speed 1.0 with coefficient 0.3 gives 0.7, 0.4, 0.1, then 0.
    /// </summary>
    private IEnumerator SpeedDown(float delay)
    {
        yield return new WaitForSeconds(delay);
        while(speedControll.Speed > speedDecrimentCoeff)
        {
            speedControll.Speed -= speedDecrimentCoeff;
            yield return null;
        }
        speedControll.Speed = 0;
    }

   /// <summary>
   /// Blocks taps for TotalTime while shifting the offset 8 units left. It then mirrors the sprite
   /// and reverses movement to Direction 1.
   /// </summary>
   public IEnumerator PlaneRestartCr(float TotalTime)
    {
        planeXposOffsetConst = planeXposOffsetConst * -1;
        restartPlane = true;

        float t = 0.0f;
        Vector3 startPos = cameraFollowOffset;
        Vector3 dest = new Vector3(cameraFollowOffset.x-8, cameraFollowOffset.y, 10);

        while (t < TotalTime)
        {
            t += Time.deltaTime;
            cameraFollowOffset = Vector3.Lerp(startPos, dest, t / TotalTime);
            yield return null;    
        }
        transform.DOScaleX(-transform.localScale.x, 0);
        restartPlane = false;
        speedControll.Direction = 1;
    }
    public void PlaneRestar(float time)
    {
        DOTween.Kill("offsetX",false);
        StartCoroutine(PlaneRestartCr(time));
    }
    public void SpeedToAirResistanse()
    {
        // Alpha equals 0.8 × speed / maxSpeed, so at full speed the sprite reaches 0.8 opacity.
        float a = speedControll.Speed / (maxSpeed/0.8f);
        airResistanceSprite.color = new Color(1f, 1f, 1f, a);
  
        
    }
    public void PlaneTakeOff(float time, bool left, bool autipilot)
    {
        smoke.Play();
        slider.StopaCr();
        speedReached = true;
        GUIFade();
        // The left argument is overridden by the current direction. Direction 1, set after a
        // restart, takes off to the right; otherwise the plane takes off to the left.
        if (speedControll.Direction==1)
        {
            left = false;
        }
        else
        {
            left = true;
        }
        
        StartCoroutine(PlaneTakeOffCr(time, left, autipilot));
    }
    /// <summary>
    /// In the first phase, speed lerps to 150. In the second, the plane tilts 20° over half the
    /// time while its offset moves 8 units sideways and 10 up. The scene then loads after introTime
    /// seconds.
    /// </summary>
    public IEnumerator PlaneTakeOffCr(float TotalTime, bool left, bool autopilot)
    {
        float introTime=5f;
        float t = 0.0f;
        float startSpeed = speedControll.Speed;

        
        if (autopilot)
        {
            // In autopilot, the voice sequence starts immediately, and its returned length
            // replaces the default 5 s delay.
            introTime = AudioController.PlaySound(new string[] { "pbn-8", "||0.2", "prm-13" }, 0f);
        }
        while (t < TotalTime)
        {
            t += Time.deltaTime;
            speedControll.Speed = Mathf.Lerp(startSpeed, 150f, t / TotalTime);
            yield return null;
        }


        Vector3 startPos = cameraFollowOffset;
        Vector3 dest;
        if (left)
        {
            TakeOff=true;
            transform.DORotate(new Vector3(0, 0, -20),TotalTime/2);
            dest = new Vector3(cameraFollowOffset.x-8, cameraFollowOffset.y+10, 10);
            print("left");
        }
        else
        {
            TakeOff=true;
            transform.DORotate(new Vector3(0, 0, 20),TotalTime/2) ;
            dest = new Vector3(cameraFollowOffset.x+8, cameraFollowOffset.y+10, 10);
            print("right");
        }
        t = 0.0f;
        while (t < TotalTime)
        {
            t += Time.deltaTime;
            cameraFollowOffset = Vector3.Lerp(startPos, dest, t / TotalTime);
            yield return null;
        }

        if (!autopilot)
        {
            introTime = AudioController.PlaySound("pbn-7");
        }

        Invoke("LoadScene",introTime);

    }
    void LoadScene()
    {
        // Saves progress step 1 before switching to the map scene.
        GameManager.Instance.SaveGameProgress(1);
        SceneLoader.Instance.SwitchToScene(Scenes.Scene14map);

    }

    void GUIFade()
    {
        gui.DOFade(0f, 1f);
    }

    private void GameModeSettingsChooser()
    {
        if(GameManager.Instance.HardMode)
        {
            HardGameModeSettings();
        }
    }

    /// <summary>
    /// Hard mode overwrites the inspector's decay and tap-boost values at Start.
    /// </summary>
    private void HardGameModeSettings()
    {
        speedDecrimentCoeff = 0.15f;
        slowdownDelay = 0.5f;
        speedUpCoeff = 0.8f;
    }
}
