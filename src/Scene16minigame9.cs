/*
 * Runs the river minigame. A coroutine fills the slider from the saved progress toward 1 over what
 * remains of levelDuration, Update spawns obstacles and coins on countdown timers, and each tap
 * makes the actor jump. When the actor stops, the progress is saved, scrolling eases to zero and
 * Scene16minigame10 loads; when the slider reaches 0.98, game progress is saved and Scene16 loads.
 * The minigameEnd flag halts spawning, the slider coroutine and the landing effects once either
 * ending starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using OBTAVEL_Prototype;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Scene16minigame9 : MonoBehaviour
{
    public Scene16Actor actor;
    public FreeParallax parallax;

    [Header("Slider settings")] public Slider slider;
    /// <summary>
    /// Seconds needed to go from progress 0 to 1; a resumed run gets only the remaining share.
    /// </summary>
    public float levelDuration;

    [Header("Obstacles settings")] public Transform obstacleSpawnPoint;
    public GameObject[] obstaclePrefabs;
    public float minObstacleSpawnTime;
    public float maxObstacleSpawnTime;
    /// <summary>
    /// Counts down to the next obstacle; after each spawn it is reset to a random value between the
    /// min and max times.
    /// </summary>
    private float obstacleSpawnTime;

    [Header("Coin settings")] public Transform coinSpawnPoint;
    public GameObject coinPrefab;
    public float minCoinSpawnTime;
    public float maxCoinSpawnTime;
    private float coinSpawnTime;

    [Header("Particles")] public ParticleSystem waterParticles1;
    public ParticleSystem waterParticles2;
    public ParticleSystem waterParticles3;

    /// <summary>
    /// Progress the slider animation starts from in this run, used as the Lerp origin.
    /// </summary>
    private float startSliderValue;
    private bool minigameEnd = false;

    private void OnEnable()
    {
        EasyTouch.On_TouchStart += OnTouchStart;
        actor.OnActorLanded += StartWaterParticles;
        actor.OnActorStopped += StopMoving;

    }

    private void OnDisable()
    {
        EasyTouch.On_TouchStart -= OnTouchStart;
        actor.OnActorLanded -= StartWaterParticles;
        actor.OnActorStopped -= StopMoving;
    }

    private void Start()
    {
        AudioController.PlayMusic("river");
        AudioController.SetMusicVolume(0.5f);
        AudioController.PlaySound(new string[] { "|| 0.5", "prm-66", "|| 0.2", "prm-67" }, 0f);


        startSliderValue = GameManager.Instance.Minigame9Progress;
        slider.value = startSliderValue;
        // Example: levelDuration 60 and saved progress 0.25 give a 45 s animation.
        StartCoroutine(AnimateSliderOverTime(GetLevelDurationRemain()));

        // The first obstacle always waits 3.5 s, while the first coin gets a random delay.
        obstacleSpawnTime = 3.5f;
        coinSpawnTime = Random.Range(minCoinSpawnTime, maxCoinSpawnTime);
    }

    private void Update()
    {
        // The timers also pause while actor.stopped is true, so nothing spawns during a stop.
        if (minigameEnd == false && actor.stopped == false)
        {
            if (obstacleSpawnTime > 0)
            {
                obstacleSpawnTime -= Time.deltaTime;
            }
            else
            {
                // The float overload of Random.Range includes both ends of the range.
                obstacleSpawnTime = Random.Range(minObstacleSpawnTime, maxObstacleSpawnTime);
                SpawnObstacle();
            }

            if (coinSpawnTime > 0)
            {
                coinSpawnTime -= Time.deltaTime;
            }
            else
            {
                coinSpawnTime = Random.Range(minCoinSpawnTime, maxCoinSpawnTime);
                SpawnCoin();
            }

            // This fires slightly before the coroutine's last step, which would bring the slider
            // to exactly 1.
            if (slider.value >= 0.98f)
            {
                EndScene();
            }
        }
    }

    public void ResetProgress()
    {
        GameManager.Instance.Minigame9Progress = 0f;
    }

    private void StopMoving()
    {
        Debug.Log("МОЯ ОСТАНОВОЧКА");
        StopWaterParticles();
        // Stores the current slider value as shared progress, so the next visit to this scene
        // resumes from it.
        GameManager.Instance.Minigame9Progress = slider.value;  
        minigameEnd = true;

        // Eases scrolling from its current speed to 0 over 2 s through SetParallaxSpeed.
        DOVirtual.Float(parallax.Speed, 0f, 2f, SetParallaxSpeed);

        Invoke("GoToMinigame10", 0.5f);
    }

    private void SetParallaxSpeed(float value)
    {
        parallax.Speed = value;
    }

    private void GoToMinigame10()
    {
        GameManager.Instance.Minigame9Progress = slider.value;
        SceneLoader.Instance.SwitchToScene(Scenes.Scene16minigame10);
    }

    private void EndScene()
    {      
        // Finishing the river saves game progress 8 once and goes on to the waterfall scene.
        minigameEnd = true;
        GameManager.Instance.SaveGameProgress(8);
        SceneLoader.Instance.SwitchToScene(Scenes.Scene16);
        
    }

    private void SpawnObstacle()
    {
        int randomIndex = Random.Range(0, obstaclePrefabs.Length);
        Instantiate(obstaclePrefabs[randomIndex], obstacleSpawnPoint.position, Quaternion.identity);
    }

    private void SpawnCoin()
    {
        // The int overload gives -1, 0 or 1, so a coin appears one unit below, level with, or
        // above the spawn point.
        int randomPositionIndex = Random.Range(-1, 2);
        Instantiate(coinPrefab, coinSpawnPoint.position + Vector3.up * randomPositionIndex, Quaternion.identity);
    }

    private void OnTouchStart(Gesture gesture)
    {
        actor.Jump();
        // Water trails stop while jumping; StartWaterParticles restarts them on the actor's landed
        // event.
        StopWaterParticles();
    }

    private void StopWaterParticles()
    {
        waterParticles1.Stop();
        waterParticles2.Stop();
    }

    private void StartWaterParticles()
    {
        // Landings after an ending has started play no effects or sound.
        if (!minigameEnd)
        {
            waterParticles1.Play();
            waterParticles2.Play();
            AudioController.PlaySound("water_landing");
            waterParticles3.Play();
        }
    }

    private IEnumerator AnimateSliderOverTime(float seconds)
    {
        float animationTime = 0f;

        // Time advances only while the minigame runs; once it ends the coroutine exits. If no time
        // remains (progress already 1), the loop never runs.
        while (animationTime < seconds)
        {
            if (minigameEnd == false)
            {
                animationTime += Time.deltaTime;
                // Example: start 0.25 and 45 s; after 22.5 s the fraction is 0.5 and the slider
                // shows 0.625.
                float lerpValue = animationTime / seconds;
                slider.value = Mathf.Lerp(startSliderValue, 1f, lerpValue);
                yield return null;
            }
            else
            {
                yield break;
            }
        }
    }

    private float GetLevelDurationRemain()
    {
        // Equals levelDuration × (1 − progress), e.g. 60 × (1 − 0.25) = 45.
        return slider.value * -levelDuration + levelDuration;
    }
}
