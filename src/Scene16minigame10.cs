/*
 * Runs a tap-to-accelerate minigame: each touch raises the speedometer's spin speed and restarts
 * its decay coroutine, while every frame the speed drives the actor's swim speed and the particle
 * emission rates. When the speedometer signals a near-full fill, the per-frame updates stop, the
 * actor splashes up, most water effects stop and after 2 s the Scene16minigame9 scene loads. The
 * slider only shows the saved river progress from GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using OBTAVEL_Prototype;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Scene16minigame10 : MonoBehaviour
{
    public Scene16Actor actor;
    public Slider slider;
    public SpeedometerMinigame10 speedometer;


    [Header("Particles")] public ParticleEmissionChanger waves1;
    public ParticleEmissionChanger waves2;
    public ParticleSystem waves3;
    public ParticleEmissionChanger spray1;
    public ParticleEmissionChanger spray2;

    public float waitForTapTime = 1f;

    private bool minigameEnd = false;
    private int tapCount;
    /// <summary>
    /// Keeps the running decay coroutine so the next tap can stop it first; this keeps a single
    /// decay running at a time.
    /// </summary>
    private IEnumerator SpeedometerSpeedDown;

    private void OnEnable()
    {
        EasyTouch.On_TouchStart += OnTouchStart;
        speedometer.OnReachedMaxSpeed += EndScene;
    }

    private void OnDisable()
    {
        EasyTouch.On_TouchStart -= OnTouchStart;
        speedometer.OnReachedMaxSpeed -= EndScene;
    }

    private void Start()
    {
        AudioController.PlayMusic("river");
        AudioController.SetMusicVolume(0.5f);
        AudioController.PlaySound(new string[] { "|| 0.5", "prm-68", "|| 0.2", "prm-69" }, 0f);
        
        slider.value = GameManager.Instance.Minigame9Progress;
    }

    private void Update()
    {
        if (minigameEnd == false)
        {
            // Speed is scaled by 0.01, so with the default maximum of 200 the swim speed goes from
            // 0 up to 2, e.g. spin speed 100 gives 1.
            actor.SetSwimSpeed(speedometer.spinSpeed * 0.01f);
            waves1.SetEmissionRate(speedometer.spinSpeed);
            waves2.SetEmissionRate(speedometer.spinSpeed);
            spray1.SetEmissionRate(speedometer.spinSpeed);
            spray2.SetEmissionRate(speedometer.spinSpeed);
        }
    }

    private void OnTouchStart(Gesture gesture)
    {
        tapCount++;
        // Only the first tap releases the intro audio and plays "prm-70".
        if (tapCount == 1)
        {
            AudioController.Release();
            AudioController.PlaySound("prm-70");
        }
        
        speedometer.SpeedUp();
        speedometer.SetFillAmount();
        
        if (SpeedometerSpeedDown != null)
        {
            StopCoroutine(SpeedometerSpeedDown);
        }

        // Each tap restarts the countdown, so speed starts falling only after waitForTapTime
        // seconds with no further tap.
        SpeedometerSpeedDown = speedometer.SpeedDown(waitForTapTime);

        StartCoroutine(SpeedometerSpeedDown);
    }

    private void EndScene()
    {
        minigameEnd = true;
        // With minigameEnd set, Update no longer overwrites this fixed swim speed of 1.
        actor.SetSwimSpeed(1f);
        actor.SplashUp();
        spray2.GetComponent<ParticleSystem>().Stop();
        waves1.GetComponent<ParticleSystem>().Stop();
        waves2.GetComponent<ParticleSystem>().Stop();
        waves3.Play();
        // Invoke finds the method by name, so the string must match GoToMinigame9 exactly.
        Invoke("GoToMinigame9", 2f);
    }

    private void GoToMinigame9()
    {
        SceneLoader.Instance.SwitchToScene(Scenes.Scene16minigame9);
    }

    /// <summary>
    /// Sets the shared river progress back to zero; both minigame scenes read this value when they
    /// start.
    /// </summary>
    public void ResetProgress()
    {
        GameManager.Instance.Minigame9Progress = 0f;
    }
}
