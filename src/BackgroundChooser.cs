/*
 * Stages a walking scene from the shared SceneIndexSaver.CurrentStage. On Start it shows the
 * matching background, plays that background's sound, moves the stage on to the next value and
 * tweens the two characters between waypoints. Each walk's completion callback loads the next
 * scene: the scratch minigame after a walk-in, and after a walk-out either the walk scene or, at
 * the last stage, the map or Scene19. The next visit to this scene then runs the following case.
 * SceneBackgroundSeceltorFast skips the running walk by cancelling tweens and coroutines and
 * loading a scene chosen from the stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using OBTAVEL_Prototype;

public class BackgroundChooser : MonoBehaviour
{
    public GameObject skipButton;
    public Transform bianca;
    public Transform barney;

    public Animator biankaAnimator;
    public Animator barneyAnimator;

    /// <summary>
    /// Read at indices 1, 2, 4, 5, 7 and 8, so the array needs at least nine entries.
    /// </summary>
    public Transform[] wayPoints;

    /// <summary>
    /// Indexed from 0 through 11 by the stage switch, so it needs at least twelve entries, each
    /// with a BackgroundSoundsChooser.
    /// </summary>
    public GameObject[] backgrounds;

    private void Start()
    {
        SceneBackgroundSeceltor();
    }

    private void SceneBackgroundSeceltor()
    {
        // Each case shows the next background in order, then stores the following stage before
        // starting the walk. Walk-in cases lead to the scratch scene and walk-out cases lead back
        // to the walk scene. A stage value with no case here shows nothing and starts no walk.
        switch (SceneIndexSaver.CurrentStage)
        {
            case SceneIndexSaver.Stage.stage1_walkIn:
                backgrounds[0].SetActive(true);
                backgrounds[0].GetComponent<BackgroundSoundsChooser>().PlaySound();
                // Stored before the walk starts, so a skip during FirstWalkIn reads stage1_walkOut
                // and loads the scratch scene, the same scene the dialog ends on.
                SceneIndexSaver.CurrentStage = SceneIndexSaver.Stage.stage1_walkOut;
                FirstWalkIn();
                break;
            case SceneIndexSaver.Stage.stage1_walkOut:
                backgrounds[1].SetActive(true);
                backgrounds[1].GetComponent<BackgroundSoundsChooser>().PlaySound();
                // WalkOut's completion callback reads CurrentStage. Here it sees stage2_walkIn
                // rather than stage7_walkOut, so it loads the walk scene.
                SceneIndexSaver.CurrentStage = SceneIndexSaver.Stage.stage2_walkIn;
                WalkOut();
                break;

            case SceneIndexSaver.Stage.stage2_walkIn:
                backgrounds[2].SetActive(true);
                backgrounds[2].GetComponent<BackgroundSoundsChooser>().PlaySound();
                SceneIndexSaver.CurrentStage = SceneIndexSaver.Stage.stage2_walkOut;
                WalkIn();
                break;
            case SceneIndexSaver.Stage.stage2_walkOut:
                backgrounds[3].SetActive(true);
                backgrounds[3].GetComponent<BackgroundSoundsChooser>().PlaySound();
                SceneIndexSaver.CurrentStage = SceneIndexSaver.Stage.stage3_walkIn;
                WalkOut();
                break;

            case SceneIndexSaver.Stage.stage3_walkIn:
                backgrounds[4].SetActive(true);
                backgrounds[4].GetComponent<BackgroundSoundsChooser>().PlaySound();
                // Moves on to stage4_walkOut, the case that follows in this switch.
                SceneIndexSaver.CurrentStage = SceneIndexSaver.Stage.stage4_walkOut;
                WalkIn();
                break;
            case SceneIndexSaver.Stage.stage4_walkOut:
                backgrounds[5].SetActive(true);
                backgrounds[5].GetComponent<BackgroundSoundsChooser>().PlaySound();
                SceneIndexSaver.CurrentStage = SceneIndexSaver.Stage.stage5_walkIn;
                WalkOut();
                break;

            case SceneIndexSaver.Stage.stage5_walkIn:
                backgrounds[6].SetActive(true);
                backgrounds[6].GetComponent<BackgroundSoundsChooser>().PlaySound();
                SceneIndexSaver.CurrentStage = SceneIndexSaver.Stage.stage5_walkOut;
                WalkIn();
                break;
            case SceneIndexSaver.Stage.stage5_walkOut:
                backgrounds[7].SetActive(true);
                backgrounds[7].GetComponent<BackgroundSoundsChooser>().PlaySound();
                SceneIndexSaver.CurrentStage = SceneIndexSaver.Stage.stage6_walkIn;
                WalkOut();
                break;

            case SceneIndexSaver.Stage.stage6_walkIn:
                backgrounds[8].SetActive(true);
                backgrounds[8].GetComponent<BackgroundSoundsChooser>().PlaySound();
                SceneIndexSaver.CurrentStage = SceneIndexSaver.Stage.stage6_walkOut;
                WalkIn();
                break;
            case SceneIndexSaver.Stage.stage6_walkOut:
                backgrounds[9].SetActive(true);
                backgrounds[9].GetComponent<BackgroundSoundsChooser>().PlaySound();
                SceneIndexSaver.CurrentStage = SceneIndexSaver.Stage.stage7_walkIn;
                WalkOut();
                break;

            case SceneIndexSaver.Stage.stage7_walkIn:
                backgrounds[10].SetActive(true);
                backgrounds[10].GetComponent<BackgroundSoundsChooser>().PlaySound();
                SceneIndexSaver.CurrentStage = SceneIndexSaver.Stage.stage7_walkOut;
                WalkIn();
                break;
            // The last case leaves CurrentStage at stage7_walkOut, which is the value WalkOut's
            // callback tests to choose the map or Scene19 instead of the walk scene.
            case SceneIndexSaver.Stage.stage7_walkOut:
                skipButton.SetActive(false);
                // FinalScene1 is set before the walk ends, so WalkOut's final choice rests only on
                // FinalScene2, which Scene17minigame11.EndScene sets.
                PlayerPrefs.SetInt("FinalScene1", 1);
                GameManager.Instance.SaveGameProgress(10);
                backgrounds[11].GetComponent<BackgroundSoundsChooser>().PlaySound();
                backgrounds[11].SetActive(true);
                WalkOut();
                break;
        }
    }

    public void SceneBackgroundSeceltorFast()
    {
        // Killing the tweens stops their OnComplete callbacks, and stopping coroutines ends
        // Dialog, so neither can start a second scene switch after the one below.
        DOTween.KillAll();
        StopAllCoroutines();

        // Cases key on the stage Start has already advanced to. For example, after the
        // stage1_walkOut walk the stage reads stage2_walkIn and the skip loads the walk scene,
        // just as WalkOut's callback would.
        switch (SceneIndexSaver.CurrentStage)
        {
            case SceneIndexSaver.Stage.stage1_walkIn:
                SceneLoader.Instance.SwitchToScene(Scenes.Scene18minigame12scratch);
                break;
            case SceneIndexSaver.Stage.stage1_walkOut:
                SceneLoader.Instance.SwitchToScene(Scenes.Scene18minigame12scratch);
                print(SceneIndexSaver.CurrentStage);
                break;

            case SceneIndexSaver.Stage.stage2_walkIn:
                if (SceneIndexSaver.CurrentStage == SceneIndexSaver.Stage.stage7_walkOut && PlayerPrefs.GetInt("FinalScene1") == 1 && PlayerPrefs.GetInt("FinalScene2") == 1)
                {
                    ResertProgress();
                    SceneLoader.Instance.SwitchToScene(Scenes.Scene19);
                }
                else if (SceneIndexSaver.CurrentStage == SceneIndexSaver.Stage.stage7_walkOut)
                {
                    SceneLoader.Instance.SwitchToScene(Scenes.Scene14map);
                }
                else
                {
                    SceneLoader.Instance.SwitchToScene(Scenes.Scene18minigame12walk);
                }
                break;
            case SceneIndexSaver.Stage.stage2_walkOut:
                SceneLoader.Instance.SwitchToScene(Scenes.Scene18minigame12scratch);
                break;

            case SceneIndexSaver.Stage.stage3_walkIn:
                if (SceneIndexSaver.CurrentStage == SceneIndexSaver.Stage.stage7_walkOut && PlayerPrefs.GetInt("FinalScene1") == 1 && PlayerPrefs.GetInt("FinalScene2") == 1)
                {
                    ResertProgress();
                    SceneLoader.Instance.SwitchToScene(Scenes.Scene19);
                }
                else if (SceneIndexSaver.CurrentStage == SceneIndexSaver.Stage.stage7_walkOut)
                {
                    SceneLoader.Instance.SwitchToScene(Scenes.Scene14map);
                }
                else
                {
                    SceneLoader.Instance.SwitchToScene(Scenes.Scene18minigame12walk);
                }
                break;
            case SceneIndexSaver.Stage.stage4_walkOut:
                SceneLoader.Instance.SwitchToScene(Scenes.Scene18minigame12scratch);
                break;

            case SceneIndexSaver.Stage.stage5_walkIn:
                if (SceneIndexSaver.CurrentStage == SceneIndexSaver.Stage.stage7_walkOut && PlayerPrefs.GetInt("FinalScene1") == 1 && PlayerPrefs.GetInt("FinalScene2") == 1)
                {
                    ResertProgress();
                    SceneLoader.Instance.SwitchToScene(Scenes.Scene19);
                }
                else if (SceneIndexSaver.CurrentStage == SceneIndexSaver.Stage.stage7_walkOut)
                {
                    SceneLoader.Instance.SwitchToScene(Scenes.Scene14map);
                }
                else
                {
                    SceneLoader.Instance.SwitchToScene(Scenes.Scene18minigame12walk);
                }
                break;
            case SceneIndexSaver.Stage.stage5_walkOut:
                SceneLoader.Instance.SwitchToScene(Scenes.Scene18minigame12scratch);
                break;
                

            case SceneIndexSaver.Stage.stage6_walkIn:
                SceneLoader.Instance.SwitchToScene(Scenes.Scene18minigame12walk);
                break;
            case SceneIndexSaver.Stage.stage6_walkOut:
                SceneLoader.Instance.SwitchToScene(Scenes.Scene18minigame12scratch);
                break;

            case SceneIndexSaver.Stage.stage7_walkIn:
                SceneLoader.Instance.SwitchToScene(Scenes.Scene18minigame12walk);
                break;
            case SceneIndexSaver.Stage.stage7_walkOut:
                SceneLoader.Instance.SwitchToScene(Scenes.Scene18minigame12scratch);
                break;
        }

    }

    /// <summary>
    /// Both characters start at waypoints 1 and 2 and walk linearly to 4 and 5 at 2.5 units per
    /// second. The scene switch waits only on barney's tween, whatever state bianca's tween is in.
    /// </summary>
    void WalkIn()
    {
        bianca.position = wayPoints[1].position;
        barney.position = wayPoints[2].position;
        biankaAnimator.SetTrigger("walk");
        barneyAnimator.SetTrigger("walk");
        // GetDuration turns the path length into a time, so both characters move at the same speed
        // whatever the distance, and Ease.Linear keeps that speed steady.
        bianca.DOMove(wayPoints[4].position, GetDuration(wayPoints[1].position, wayPoints[4].position, 2.5f)).SetEase(Ease.Linear).OnComplete(()=> {
            biankaAnimator.SetTrigger("exit");
        });
        barney.DOMove(wayPoints[5].position, GetDuration(wayPoints[2].position, wayPoints[5].position, 2.5f)).SetEase(Ease.Linear).OnComplete(()=> {
            barneyAnimator.SetTrigger("exit");
            SceneLoader.Instance.SwitchToScene(Scenes.Scene18minigame12scratch);
        });
    }

    /// <summary>
    /// Uses the same paths as WalkIn, but bianca ends on talk and barney's arrival starts Dialog
    /// instead of loading a scene.
    /// </summary>
    void FirstWalkIn()
    {
        bianca.position = wayPoints[1].position;
        barney.position = wayPoints[2].position;
        biankaAnimator.SetTrigger("walk");
        barneyAnimator.SetTrigger("walk");
        bianca.DOMove(wayPoints[4].position, GetDuration(wayPoints[1].position, wayPoints[4].position, 2.5f)).SetEase(Ease.Linear).OnComplete(()=> {
            biankaAnimator.SetTrigger("talk");
        });
        barney.DOMove(wayPoints[5].position, GetDuration(wayPoints[2].position, wayPoints[5].position, 2.5f)).SetEase(Ease.Linear).OnComplete(()=> {
            barneyAnimator.SetTrigger("exit");
            StartCoroutine(Dialog());
        });
    }

    /// <summary>
    /// Starts where the walk-ins end (waypoints 4 and 5) and moves to 7 and 8 at 3.5 units per
    /// second.
    /// </summary>
    void WalkOut()
    {
        bianca.position = wayPoints[4].position;
        barney.position = wayPoints[5].position;
        biankaAnimator.SetTrigger("walk");
        barneyAnimator.SetTrigger("walk");
        bianca.DOMove(wayPoints[7].position, GetDuration(wayPoints[4].position, wayPoints[7].position, 3.5f)).SetEase(Ease.Linear).OnComplete(()=> {
            biankaAnimator.SetTrigger("exit");
        });
        barney.DOMove(wayPoints[8].position, GetDuration(wayPoints[5].position, wayPoints[8].position, 3.5f)).SetEase(Ease.Linear).OnComplete(()=> {
            barneyAnimator.SetTrigger("exit");

            // Scene19 needs the final stage and both route flags. Progress is reset first so a
            // later visit starts again at stage1_walkIn. For example, at stage7_walkOut with
            // FinalScene2 still 0, the map loads instead.
            if (SceneIndexSaver.CurrentStage == SceneIndexSaver.Stage.stage7_walkOut && PlayerPrefs.GetInt("FinalScene1") == 1 && PlayerPrefs.GetInt("FinalScene2") == 1)
            {
                ResertProgress();
                SceneLoader.Instance.SwitchToScene(Scenes.Scene19);
            }
            else if (SceneIndexSaver.CurrentStage == SceneIndexSaver.Stage.stage7_walkOut)
            {
                SceneLoader.Instance.SwitchToScene(Scenes.Scene14map);
            }
            else
            {
                SceneLoader.Instance.SwitchToScene(Scenes.Scene18minigame12walk);
            }
        });
    }

    /// <summary>
    /// Distance divided by units per second. Points 10 apart at speed 2.5 give 4 seconds.
    /// </summary>
    public float GetDuration(Vector2 aPoint, Vector2 bPoint, float speed)
    {
        return Vector2.Distance(aPoint, bPoint) / speed;
    }

    /// <summary>
    /// Plays three clips in turn, each wait lasting that clip's length from GetSoundsLength. The
    /// talk trigger moves between the characters between clips, and the scratch scene loads after
    /// the third.
    /// </summary>
    IEnumerator Dialog()
    {
        AudioController.PlaySound("pbn-21");
        yield return new WaitForSeconds(AudioController.GetSoundsLength("pbn-21"));

        biankaAnimator.SetTrigger("exit");
        barneyAnimator.SetTrigger("talk");

        AudioController.PlaySound("pbr-19");
        yield return new WaitForSeconds(AudioController.GetSoundsLength("pbr-19"));

        barneyAnimator.SetTrigger("exit");
        biankaAnimator.SetTrigger("talk");

        AudioController.PlaySound("pbn-22");
        yield return new WaitForSeconds(AudioController.GetSoundsLength("pbn-22"));

        SceneLoader.Instance.SwitchToScene(Scenes.Scene18minigame12scratch);
        biankaAnimator.SetTrigger("exit");
    }
    
    /// <summary>
    /// Puts the shared stage back to stage1_walkIn, so the next Start shows the first background
    /// and runs FirstWalkIn.
    /// </summary>
    public void ResertProgress()
    {
        SceneIndexSaver.sceneIndex = 1;
        SceneIndexSaver.CurrentStage = SceneIndexSaver.Stage.stage1_walkIn;
    }
}
