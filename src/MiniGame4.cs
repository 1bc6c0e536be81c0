/*
 * Runs a photo-hunt minigame. After an intro voice line it arms the camera button and subscribes
 * touch handlers: a single touch in easy mode, press-and-hold in hard mode. A shot on an object
 * whose tag matches a still-wanted animal renders a real photo, moves the matching pool entry from
 * the spawner's goodAnimals to badAnimals and fades that animal's icon. Any other shot shows a
 * fake photo. Each shot turns input off through PhotoFly, which turns it back on after the photo
 * animation only while wanted animals remain; when goodAnimals empties, the scene switches after a
 * closing voice line.
 */
using System.Collections.Generic;
using DG.Tweening;
using OBTAVEL_Prototype;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public partial class MiniGame4 : MonoBehaviour
{
    public PhotoCameraController cameraControll;
    public GameObject nullGameobject;
    /// <summary>
    /// Seconds a hard-mode hold must last before a shot fires; it is also the divisor of the
    /// flashLoading fill, so it must be above zero.
    /// </summary>
    public float catchTime = 1f;
    public GameObject photo;
    /// <summary>
    /// Children of this object are matched against picked objects by tag; FindInPool returns the
    /// first child with the same tag.
    /// </summary>
    public GameObject pool;
    /// <summary>
    /// Each child stands for one wanted animal by its tag, and its Image is faded out when that
    /// animal is caught.
    /// </summary>
    public GameObject exempleAnimal;
    public GameObject photoOverlay;

    public ObjectChekerBehaviour spawner;

    public CameraFlashController flash;
    public Image flashLoading;

    public Button cameraButton;

    private GoodAnimalsGenerator goodAnimalScript;
    /// <summary>
    /// Makes the zoom sound start only once per hold, since OnHold checks it on every call during
    /// the hold.
    /// </summary>
    private bool isPlay;
    private bool takingShot;
    private bool reFocus;

    // Use this for initialization
    void Start()
    {
        AudioController.PlayMusic("jungleSound");
        AudioController.SetMusicVolume(0.25f);
        goodAnimalScript = exempleAnimal.GetComponent<GoodAnimalsGenerator>();
        // The float returned by PlaySound is used as the Invoke delay, so MinigameStart runs once
        // the intro voice sequence has played.
        Invoke("MinigameStart", AudioController.PlaySound("prm-14", "||0.2", "prm-15"));
    }

    private void MinigameStart()
    {
        cameraButton.interactable = true;
        // SetLoops(-1, LoopType.Yoyo) pulses the button between its current scale and 1.5 without
        // end.
        cameraButton.transform.DOScale(1.5f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        float time;
        if (GameManager.Instance.HardMode)
        {
            time = AudioController.PlaySound("prm-17");
        }
        else
        {
            time = AudioController.PlaySound("prm-16");
        }

        // On the first call, Click shows the camera diaphragm and marks the controller as clicked.
        cameraControll.Click();
        // Touch handlers are only subscribed after the instruction line ends, so touches during it
        // are ignored.
        Invoke("TurnOnTaps", time);
    }

    void OnDisable()
    {
        // Removes the same handler set that TurnOnTaps adds for this mode, so the static EasyTouch
        // events stop calling into this component once it is disabled.
        if (GameManager.Instance.HardMode)
        {
            EasyTouch.On_SimpleTap -= SimpleTap;
            EasyTouch.On_TouchDown -= OnHold;
            EasyTouch.On_TouchUp -= OnTouchUp;
        }
        else
        {
            EasyTouch.On_TouchStart -= OnTap;
        }
    }

    /// <summary>
    /// In hard mode, a short tap stops the zoom sound that OnHold started.
    /// </summary>
    private void SimpleTap(Gesture gesture)
    {
        AudioController.StopSound("zoom");
    }

    /// <summary>
    /// Easy-mode shot. With the overlay hidden, nothing happens. With the overlay shown, touching
    /// empty space or an unwanted object gives a fake photo, and touching a wanted animal that is
    /// still the current pick gives a real one.
    /// </summary>
    private void OnTap(Gesture gesture)
    {
        if (!photoOverlay.activeSelf && gesture.pickedObject == null)
        {
            return;
        }

        if (photoOverlay.activeSelf && gesture.pickedObject == null)
        {
            AudioController.PlaySound("shot");
            photoOverlay.SetActive(false);
            GetComponent<ScreenshotTaker>()
                .TakeSceen(true, gesture.GetTouchToWorldPoint(0f));

            PhotoFly(false);
            flash.DoFlash();

            AudioController.PlaySound("prm-22");
            return;
        }

        // pickedObject is not null here when the overlay is active, because the null case returned
        // above; with the overlay hidden, the check short-circuits before the tag is read.
        if (photoOverlay.activeSelf && !FindInGoods(gesture.pickedObject.tag))
        {
            AudioController.PlaySound("shot");
            photoOverlay.SetActive(false);
            GetComponent<ScreenshotTaker>()
                .TakeSceen(true, gesture.pickedObject.transform.position);
            PhotoFly(false);
            flash.DoFlash();

            AudioController.PlaySound("prm-22");
            return;
        }

        if (photoOverlay.activeSelf && FindInGoods(gesture.pickedObject.tag)
                            && gesture.pickedObject == EasyTouch.GetCurrentPickedObject(0))
        {
            // Every icon whose tag matches the touched animal is handled, so the lists and fades
            // run once per matching icon.
            for (int i = 0; i < exempleAnimal.transform.childCount; i++)
            {
                if (gesture.pickedObject.CompareTag(exempleAnimal.transform.GetChild(i).tag))
                {
                    AudioController.StopSound("zoom");
                    AudioController.PlaySound("shot");

                    flash.DoFlash();
                    photoOverlay.SetActive(false);
                    GetComponent<ScreenshotTaker>()
                        .TakeSceen(false, gesture.pickedObject.transform.position);
                    PhotoFly(true);
                    // Both lists are updated with the pool child that has the same tag, not with
                    // the touched object itself.
                    spawner.badAnimals.Add(FindInPool(gesture.pickedObject));
                    spawner.goodAnimals.Remove(FindInPool(gesture.pickedObject));

                    exempleAnimal.transform.GetChild(i).GetComponent<Image>().DOColor(Color.clear, 0.5f);
                    // With int arguments Random.Range excludes 22, so the clip name is one of
                    // prm-18 to prm-21.
                    if (spawner.goodAnimals.Count != 0)
                    {
                        AudioController.PlaySound("prm-" + Random.Range(18, 22));
                    }
                }
            }

            // Reached after the last wanted animal is removed; the closing line's length delays
            // the scene switch.
            if (spawner.goodAnimals.Count == 0)
            {
                Invoke("SwitchScene", AudioController.PlaySound("prm-23"));
            }
        }
    }

    /// <summary>
    /// Hard-mode shot. The fill and the checks rely on gesture.actionTime growing while the finger
    /// stays down, and a shot fires once it reaches catchTime. For example, with catchTime 1 and a
    /// hold of 0.4 s, the fill is 0.4.
    /// </summary>
    private void OnHold(Gesture gesture)
    {
        if (gesture.pickedObject == null)
        {
            // Swaps in a placeholder so the tag reads below never touch a null object; the
            // placeholder's tag then decides whether it counts as wanted.
            gesture.pickedObject = nullGameobject;
        }

        if (photoOverlay.activeSelf && gesture.actionTime < catchTime)
        {
            if (!isPlay)
            {
                isPlay = true;
                AudioController.PlaySound("zoom");
            }

            flashLoading.fillAmount = gesture.actionTime / catchTime;
        }

        // The shot counts only if the animal is wanted and is still the object under touch 0 when
        // the hold reaches catchTime.
        if (photoOverlay.activeSelf && FindInGoods(gesture.pickedObject.tag)
                            && EasyTouch.GetCurrentPickedObject(0) == gesture.pickedObject &&
                            gesture.actionTime >= catchTime)
        {
            takingShot = true;
            for (int i = 0; i < exempleAnimal.transform.childCount; i++)
            {
                if (gesture.pickedObject.CompareTag(exempleAnimal.transform.GetChild(i).tag))
                {
                    spawner.badAnimals.Add(FindInPool(gesture.pickedObject));
                    spawner.goodAnimals.Remove(FindInPool(gesture.pickedObject));
                    exempleAnimal.transform.GetChild(i).GetComponent<Image>().DOColor(Color.clear, 0.5f);
                }
            }

            photoOverlay.SetActive(false);
            GetComponent<ScreenshotTaker>()
                .TakeSceen(false, EasyTouch.GetCurrentPickedObject(0).transform.position);
            isPlay = false;
            AudioController.StopSound("zoom");
            AudioController.PlaySound("shot");
            flashLoading.fillAmount = 0;
            flash.DoFlash();

            PhotoFly(true);

            if (spawner.goodAnimals.Count != 0)
            {
                AudioController.PlaySound("prm-" + Random.Range(18, 22));
            }

            if (spawner.goodAnimals.Count == 0)
            {
                Invoke("SwitchScene", AudioController.PlaySound("prm-23"));
            }
        }
        else if (photoOverlay.activeSelf && !FindInGoods(gesture.pickedObject.tag) &&
                 gesture.actionTime >= catchTime)
        {
            isPlay = false;
            AudioController.StopSound("zoom");
            AudioController.PlaySound("shot");
            GetComponent<ScreenshotTaker>()
                .TakeSceen(true, new Vector2(0, 0));
            PhotoFly(false);
            flashLoading.fillAmount = 0;
            flash.DoFlash();
            AudioController.PlaySound("prm-22");
        }
        else if (photoOverlay.activeSelf && gesture.actionTime >= catchTime)
        {
            isPlay = false;
            AudioController.StopSound("zoom");
            AudioController.PlaySound("shot");
            GetComponent<ScreenshotTaker>()
                .TakeSceen(true, new Vector2(0, 0));
            PhotoFly(false);
            flashLoading.fillAmount = 0;
            flash.DoFlash();
            AudioController.PlaySound("prm-22");
        }
    }

    /// <summary>
    /// Turns input off at once. After 1 s it plays feedback for a right or wrong photo, then flies
    /// the photo to world position (20, 7, 0) over 1 s with an InCirc ease. Once the flight ends,
    /// it hides the photo and puts it back at the local position captured before any tween.
    /// </summary>
    private void PhotoFly(bool isCorrectPhoto)
    {
        TurnOffTaps();
        Vector2 startPos = photo.transform.localPosition;
        DOVirtual.DelayedCall(1, () =>
        {
            if (isCorrectPhoto)
            {
                AudioController.PlaySound("Galochka");
                PhotoReset(0, 0.5f, 0.5f, Color.white);
            }
            else
            {
                AudioController.PlaySound("no");
                PhotoReset(1, 0.5f, 0.5f, Color.white);
            }

            photo.transform.DOMove(new Vector3(20, 7, 0), 1).SetEase(Ease.InCirc).OnComplete(() =>
            {
                if (isCorrectPhoto)
                {
                    PhotoReset(0, 1.5f, 0, Color.clear);
                }
                else
                {
                    PhotoReset(1, 1.5f, 0, Color.clear);
                }

                photo.SetActive(false);
                photo.transform.localPosition = startPos;
                // With no wanted animals left, input stays off while the pending SwitchScene runs.
                if (spawner.goodAnimals.Count != 0)
                {
                    TurnOnTaps();
                }
            });

        });
    }

    /// <summary>
    /// Ends a hold by clearing the hold state and tweening the fill back to 0 over 0.5 s.
    /// </summary>
    private void OnTouchUp(Gesture gesture)
    {
        AudioController.StopSound("zoom");
        reFocus = false;
        isPlay = false;
        flashLoading.DOFillAmount(0, 0.5f);
    }

    /// <summary>
    /// Returns the first pool child whose tag matches objToFind, or null when no child matches.
    /// </summary>
    public GameObject FindInPool(GameObject objToFind)
    {
        for (int i = 0; i < pool.transform.childCount; i++)
        {
            if (objToFind.CompareTag(pool.transform.GetChild(i).tag))
                return pool.transform.GetChild(i).gameObject;
        }

        return null;
    }

    /// <summary>
    /// True when any goodAnimals entry has the given tag; false for an empty list.
    /// </summary>
    public bool FindInGoods(string objToFind)
    {
        for (int i = 0; i < spawner.goodAnimals.Count; i++)
        {
            if (spawner.goodAnimals[i].CompareTag(objToFind))
                return true;
        }

        return false;
    }

    private void TurnOffTaps()
    {
        if (GameManager.Instance.HardMode)
        {
            EasyTouch.On_SimpleTap -= SimpleTap;
            EasyTouch.On_TouchDown -= OnHold;
            EasyTouch.On_TouchUp -= OnTouchUp;
        }
        else
        {
            EasyTouch.On_TouchStart -= OnTap;
        }
    }


    private void TurnOnTaps()
    {
        if (GameManager.Instance.HardMode)
        {
            EasyTouch.On_SimpleTap += SimpleTap;
            EasyTouch.On_TouchDown += OnHold;
            EasyTouch.On_TouchUp += OnTouchUp;
            // Any exception from EasyTouch.ResetTouch(0) is swallowed, so the subscriptions above
            // stay in place either way.
            try
            {
                EasyTouch.ResetTouch(0);
            }
            catch
            {
            }
        }
        else
        {
            EasyTouch.On_TouchStart += OnTap;
        }
    }

    /// <summary>
    /// Stores progress value 2 and sets GoToMap, the flag SceneLoad.LoadScene reads to choose the
    /// map scene over this minigame.
    /// </summary>
    void SwitchScene()
    {
        GameManager.Instance.SaveGameProgress(2);
        GameManager.Instance.GoToMap = true;
        SceneLoader.Instance.SwitchToScene(Scenes.Scene4);
    }
}
