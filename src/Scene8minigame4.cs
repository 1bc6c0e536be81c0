/*
 * Runs a side-scrolling runner: taps make the actor jump, obstacles spawn at random intervals
 * while it runs, and a progress slider fills over levelDuration seconds of running time. Events
 * from the actor and the background drive the rest: a stop scrolls the background back, standing
 * up resumes running, and the background's end starts a walk to the door and then the door scene.
 * The run ends when the slider reaches 0.98.
 */
using System.Collections;
using System.Collections.Generic;
using OBTAVEL_Prototype;
using UnityEngine;
using UnityEngine.UI;

public class Scene8minigame4 : MonoBehaviour
{
    public Scene8Actor actor;
    public ScrollingBackgroundSpecialEdition scrollingBG;

    [Header("Slider settings")]
    public Slider slider;
    public float levelDuration;

    [Header("Obstacles settings")]
    public Transform obstacleSpawnPoint;
    public GameObject[] obstaclePrefabs;
    public float minObstacleSpawnTime;
    public float maxObstacleSpawnTime;

    private float obstacleSpawnTime;
    private float startSliderValue;
    bool minigameEnd;
    bool sliderActivated;

    private void OnEnable()
    {
        EasyTouch.On_TouchStart += OnTouchStart;
        actor.OnActorStopped += OnActorStopped;
        actor.OnActorStandUp += StartMoving;
        scrollingBG.OnEndReached += StartDoorMinigame;
    }

    private void OnDisable()
    {
        EasyTouch.On_TouchStart -= OnTouchStart;
        actor.OnActorStopped -= OnActorStopped;
        actor.OnActorStandUp -= StartMoving;
        scrollingBG.OnEndReached -= StartDoorMinigame;
    }

    void Start()
    {
        // The first obstacle waits 3.5 seconds, and the timer counts down only while the actor is
        // not stopped.
        obstacleSpawnTime = 3.5f;
        StartCoroutine(Phrase1Coroutine());
    }

    void Update()
    {
        if (!minigameEnd && !actor.stopped)
        {
            if (obstacleSpawnTime > 0)
            {
                obstacleSpawnTime -= Time.deltaTime;
            }
            else
            {
                obstacleSpawnTime = Random.Range(minObstacleSpawnTime, maxObstacleSpawnTime);
                SpawnObstacle();
            }

            // Example: with a start value of 0 and levelDuration 50, the slider passes 0.98 after
            // 49 seconds of running.
            if (slider.value >= 0.98)
            {
                EndMinigame();
            }
        }
    }

    private void OnTouchStart(Gesture gesture)
    {
        actor.Jump();
    }

    IEnumerator AnimateSliderOverTime(float seconds)
    {
        // This is set before the loop, so the StartMoving calls that follow each stand-up do not
        // start a second fill.
        sliderActivated = true;

        float animationTime = 0;
        while (animationTime < seconds)
        {
            if (!minigameEnd)
            {
                // While the actor is stopped no time is added, so progress pauses instead of
                // advancing.
                if (!actor.stopped)
                {
                    animationTime += Time.deltaTime;
                    float lerpValue = animationTime / seconds;
                    slider.value = Mathf.Lerp(startSliderValue, 1.0f, lerpValue);
                }

                yield return null;
            }
            else
            {
                yield break;
            }
        }
    }

    private void EndMinigame()
    {
        minigameEnd = true;
        scrollingBG.EndScroll();
    }

    private void SpawnObstacle()
    {
        int prefabIndex = Random.Range(0, obstaclePrefabs.Length);
        Instantiate(obstaclePrefabs[prefabIndex], obstacleSpawnPoint.position, Quaternion.identity);
    }

    private IEnumerator Phrase1Coroutine()
    {
        actor.SetTrigger("talk");
        yield return new WaitForSeconds(AudioController.PlaySound(new string[] {"|| 0.5","prm-44","|| 0.2","prm-67"}, 0));
        actor.SetTrigger("exit");
        yield return new WaitForSeconds(1f);
        StartMoving();
    }

    private void StartMoving()
    {
        actor.stopped = false;
        actor.Run(true);
        scrollingBG.StartScroll();
        if (!sliderActivated)
        {
            StartCoroutine(AnimateSliderOverTime(levelDuration));
        }
    }

    private void OnActorStopped()
    {
        scrollingBG.StartScrollBack();
        // Restarts the spawn timer with a new random delay, so the countdown begins again once
        // running resumes.
        obstacleSpawnTime = Random.Range(minObstacleSpawnTime, maxObstacleSpawnTime);
    }

    private void StartDoorMinigame()
    {
        actor.Run(false);
        StartCoroutine(actor.GoToTheDoor());
        // The switch comes after a fixed two seconds, not when the door walk finishes.
        Invoke("GoToDoorMinigame", 2.0f);
    }

    private void GoToDoorMinigame()
    {
        SceneLoader.Instance.SwitchToScene(Scenes.Scene8minigame4door);
    }
}
