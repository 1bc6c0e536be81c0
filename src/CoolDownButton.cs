/*
 * StartCD releases audio, plays zz if Sound is set (BScript can set it), and calls
 * pm7.DropTheLightHouse. It then disables and dims the button while the loading image fills over
 * pm7.coolDownPeriodInSeconds, and re-enables the button when the fill completes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CoolDownButton : MonoBehaviour {

    public Image loading;
    private Image buttonImage;
    private Button actionButton;
    public PlaneMinigame7 pm7;
    public AudioSource zz;

    bool sound;
    // Use this for initialization
    void Start () {
       buttonImage = GetComponent<Image>();
       actionButton = GetComponent<Button>();
    }
    
    public void StartCD()
    {
        AudioController.Release();

        if (Sound)
        {
            zz.Play();
        }

        pm7.DropTheLightHouse();
        loading.DOColor(new Color(1f, 1f, 1f, 1f), 0.5f);
        // The zero-duration tween snaps the fill to empty before the timed fill starts from 0.
        loading.DOFillAmount(0f, 0f);
        actionButton.interactable = false;
        // Half alpha dims the button during the cooldown; the completion callback restores full
        // alpha.
        buttonImage.color = new Color(1f, 1f, 1f, 0.5f);
        loading.DOFillAmount(1, pm7.coolDownPeriodInSeconds).OnComplete(() =>
        {
            loading.DOColor(new Color(1f, 1f, 1f, 0f), 0.5f);
            buttonImage.color = new Color(1f, 1f, 1f, 1f);
            actionButton.interactable = true;
        });
    }


    public bool Sound { get { return sound; } set { sound = value; } }

    void EndCD()
    {
        loading.DOColor(new Color(1f, 1f, 1f, 0f), 0.5f);
        buttonImage.color = new Color(1f, 1f, 1f, 1f);
        actionButton.interactable = true;
    }
}
