/*
 * Runs the rope-cutting minigame around a Scene17Actor. It subscribes to actor and rope-cutter
 * events while enabled and plays an intro tip on Start. Each cut is counted, and reaching
 * ropesCount triggers the actor's fly animation. A mushroom landing tweens the actor back to its
 * start, rebuilds the ropes through RuntimeRope and releases physics again. After three such
 * bounces, the next cut removes every chainHolder object and completes the count. A platform
 * landing leads to the actor's closing talk, then EndScene records FinalScene2 and loads Scene19
 * or the map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using OBTAVEL_Prototype;

public class Scene17minigame11 : MonoBehaviour
{
    public Scene17Actor actor;
    public ParticleSystem platformHighlight;
    public RopeCutter ropeCutter;
    public TipHand tipHand;

    /// <summary>
    /// Four by default, but the serialized value from the inspector is what the cut count is
    /// compared against.
    /// </summary>
    [SerializeField] public int ropesCount = 4;


    bool minigameEnd;

    private int cuttedRopesCount;
    private int attachedRopesCount;

    private RuntimeRope runtimeRope;
    private int bounceBackCounter;
        
    private void OnEnable()
    {
        actor.OnActorLandedMushroom += BounceBack;
        actor.OnActorLandedPlatform += FinalSpeech;
        actor.OnEndScene += EndScene;
        ropeCutter.OnRopeCutted += OnRopeCutted;
    }

    private void OnDisable()
    {
        actor.OnActorLandedMushroom -= BounceBack;
        actor.OnActorLandedPlatform -= FinalSpeech;
        actor.OnEndScene -= EndScene;
        ropeCutter.OnRopeCutted -= OnRopeCutted;
    }

    void Start()
    {
        runtimeRope = GetComponent<RuntimeRope>();
        StartCoroutine(ShowPlatformTip());
    }

    private void BounceBack()
    {
        bounceBackCounter++;

        AudioController.PlaySound("prm-74");
        AudioController.PlaySound("boink");
        // Holding the actor kinematic after the tween keeps it in place while the ropes are
        // recreated. The delayed coroutine then gives it back to physics.
        actor.transform.DOMove(actor.startPosition, 1.5f).OnComplete(() =>
        {
            actor.SetKinematic(true);
            runtimeRope.CreateAllRopes();

            AudioController.PlaySound("prm-75");
            StartCoroutine(SetActorKinematicWithDelay(false, 0.5f, true));
        }); 
    }

    /// <summary>
    /// Sets the value once after the delay. With repeat on, it sets it three more times at
    /// half-delay intervals; with 0.5 that is at 0.5, 0.75, 1.0 and 1.25 seconds.
    /// </summary>
    IEnumerator SetActorKinematicWithDelay(bool value, float delay, bool repeat = false)
    {
        int repeatNumber = 3;
        yield return new WaitForSeconds(delay);
        actor.SetKinematic(value);

        if (repeat)
        {
            for (int i = 0; i < repeatNumber; i++)
            {
                yield return new WaitForSeconds(delay/2);
                actor.SetKinematic(value);
            }
        }     
    }


    private void OnRopeCutted()
    {
        cuttedRopesCount++;

        // AutoCompleteLevel sets cuttedRopesCount to ropesCount, so the equality check below
        // passes in the same call and the actor flies.
        if (bounceBackCounter >= 3)
        {
            Debug.Log("DEUS EX MACHINA");
            AutoCompleteLevel();
        }

        // The count resets to 0 so that, after a bounce back rebuilds the ropes, the cuts are
        // counted afresh.
        if (cuttedRopesCount == ropesCount)
        {            
            cuttedRopesCount = 0;
            actor.FlyAnimation();
        }
    }

    IEnumerator ShowPlatformTip()
    {
        // Waits for the duration that PlaySound returns for the sequence before highlighting the
        // platform.
        yield return new WaitForSeconds(AudioController.PlaySound(new string[] { "|| 0.5", "prm-71" }));
        platformHighlight.Play();

        AudioController.PlaySound("ogonki");

        ShowKnifeTip();
    }

    private void ShowKnifeTip()
    {
        AudioController.PlaySound("prm-73");
        tipHand.TurnOn();
        tipHand.SetTrigger("slide", offDelay:4f);
    }

    private void FinalSpeech()
    {  
        StartCoroutine(FinalSpeechCoroutine());
    }

    IEnumerator FinalSpeechCoroutine()
    {
        // The actor is made kinematic and its box collider is disabled only after two seconds on
        // the platform, before the closing talk starts.
        yield return new WaitForSeconds(2f);

        minigameEnd = true;
        actor.SetKinematic(true);
        actor.GetComponent<BoxCollider2D>().enabled = false;

        StartCoroutine(actor.EndSceneTalk());
    }

    private void EndScene()
    {
        PlayerPrefs.SetInt("FinalScene2", 1);
        GameManager.Instance.SaveGameProgress(9);

        // FinalScene2 was just set to 1, so the choice rests on FinalScene1, which
        // BackgroundChooser sets at its last stage.
        if (PlayerPrefs.GetInt("FinalScene1") == 1 && PlayerPrefs.GetInt("FinalScene2") == 1)
        {
            SceneLoader.Instance.SwitchToScene(Scenes.Scene19);
        }
        else
        {
            SceneLoader.Instance.SwitchToScene(Scenes.Scene14map);
        }

    }

    void AutoCompleteLevel()
    {
        var ropes = GameObject.FindGameObjectsWithTag("chainHolder");
        for (int i = 0; i < ropes.Length; i++)
        {
            Destroy(ropes[i]);
        }
        cuttedRopesCount = ropesCount;
    }
}
