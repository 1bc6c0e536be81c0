/*
 * A scripted tutorial that walks through three defects. Awake publishes the singleton that the
 * defects call into, and Start schedules Stage1 one second later. Stage1, Stage3 and Stage5 each
 * play a voice line, spawn the next defect, move the pointing hand to the tool that is needed and
 * enable that button once the hand arrives. Stage2, Stage4 and Stage6 point at the defect while
 * defectSpawner.Tutorial is true. RockHitDefect calls Stage3 and ScrewDefect calls Stage7, which
 * ends the tutorial, unlocks every tool and starts normal spawning.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialScene9 : MonoBehaviour
{
    public static TutorialScene9 Instance;
    public HealthController healthController;
    public GameObject wrench;
    public GameObject extinguisher;
    public GameObject hammer;
    public Transform screw;
    public DefectSpawner defectSpawner;

    public Transform hand;
    private Animator handAnimator;
    /// <summary>
    /// The hand sits 2 units left of each target it points at.
    /// </summary>
    private Vector3 offset = new Vector3(-2f, 0f, 0f);

    private int tmpTrack1 = -1;
    private int tmpTrack2 = -1;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        handAnimator = hand.GetChild(0).GetComponent<Animator>();

        // The stage is invoked by name, so renaming Stage1 stops the tutorial from starting, with
        // no compile error.
        Invoke("Stage1", 1);
    }

    // ********** ПЕРВЫЙ МОЛОТОК **********
    private void Stage1()
    {
        #region VoiceHammerToRock
        SoundChooser(56, 55);
        #endregion

        defectSpawner.SpawnRock(); //Создаем камень

        #region ShowHand
        handAnimator.SetTrigger("idle");
        hand.DOMove(hammer.transform.position + offset, 1).OnComplete(() =>
        {
            hammer.GetComponent<Button>().interactable = true;
            handAnimator.SetTrigger("point");
        });
        #endregion
    }

    // ********** КАМЕНЬ ПО ГОЛОВЕ **********
    public void Stage2()
    {
        if (defectSpawner.Tutorial)
        {
            handAnimator.SetTrigger("idle");
            // This needs the spawned defect to be the first entry in badhitPonts; with an empty
            // list it throws.
            hand.DOMove(defectSpawner.badhitPonts[0].transform.position+offset/*костыль*/, 1).OnComplete(() =>
            {
                handAnimator.SetTrigger("point");
            });
        }
    }

    // ********** ВТОРОЙ МОЛОТОК**********
    public void Stage3()
    {
        #region VoiceThunderToRock
        SoundChooser(53, 52);
        #endregion

        // This is the same tween id that ChoosTool kills when a tool is picked.
        DOTween.Kill("tool");
        defectSpawner.SpawnLightning();
        // The previous tool is locked so that only the tool being taught can be used.
        hammer.GetComponent<Button>().interactable = false;

        #region ShowHand
        handAnimator.SetTrigger("idle");
        hand.DOMove(extinguisher.transform.position + offset, 1).OnComplete(() =>
        {
            extinguisher.GetComponent<Button>().interactable = true;
            handAnimator.SetTrigger("point");
        });
        #endregion
    }

    // ********** УДАР МОЛНИИ **********
    public void Stage4()
    {
        if (defectSpawner.Tutorial)
        {
            handAnimator.SetTrigger("idle");
            hand.DOMove(defectSpawner.badhitPonts[0].transform.position + offset /*костыль*/, 1).OnComplete(() =>
            {
                handAnimator.SetTrigger("point");
            });
        }
    }

    // ********** ОГНЕТУШИТЕЛЬ **********
    public void Stage5()
    {
        #region VoiceExtinguisherForFire
        SoundChooser(59, 58);
        #endregion

        DOTween.Kill("tool");
        defectSpawner.SpawnScrew();
        extinguisher.GetComponent<Button>().interactable = false;

        #region ShowHand
        handAnimator.SetTrigger("idle");
        hand.DOMove(wrench.transform.position + offset, 1).OnComplete(() =>
        {
            wrench.GetComponent<Button>().interactable = true;
            handAnimator.SetTrigger("point");
        });
        #endregion
    }

    // ********** ОГОНЬ **********
    public void Stage6()
    {
        if (defectSpawner.Tutorial)
        {
            handAnimator.SetTrigger("idle");
            // The screw is pointed at through its own transform rather than through badhitPonts.
            hand.DOMove(screw.position + offset/*костыль*/, 1).OnComplete(() =>
            {
                handAnimator.SetTrigger("point");
            });
        }
    }

    // ********** ВИНТ **********
    public void Stage7()
    {
        #region PerfectVoice
        SoundChooser(0, 0);
        AudioController.PlaySound("prm-61");
        #endregion

        // Clearing Tutorial makes defects count against health again, and Stage2, Stage4 and
        // Stage6 stop moving the hand.
        defectSpawner.Tutorial = false;
        hammer.GetComponent<Button>().interactable = true;
        extinguisher.GetComponent<Button>().interactable = true;
        wrench.GetComponent<Button>().interactable = true;
        healthController.ShowPanel(); //Доступность HealthController
        defectSpawner.StartSpawnDefects(); //Запускаем дефекты
        hand.gameObject.SetActive(false); //Выключаем руку
    }

    /// <summary>
    /// Track names are "prm-" plus the ID, so 56 gives "prm-56". Hard mode plays both names as one
    /// array, and easy mode plays only the first.
    /// </summary>
    private void SoundChooser(int track1ID, int track2ID)
    {
        if (GameManager.Instance.HardMode)
        {
            AudioController.DoNotReleaseMusic();
            AudioController.Release();
            AudioController.PlaySound(new string[] { "prm-" + track1ID.ToString(), "prm-" + track2ID.ToString() });
        }
        else
        {
            AudioController.DoNotReleaseMusic();
            AudioController.Release();
            AudioController.PlaySound("prm-" + track1ID.ToString());
        }

        tmpTrack1 = track1ID;
        tmpTrack2 = track2ID;
    }
}
