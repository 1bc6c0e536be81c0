/*
 * Moves the helper dog to a picked defect and repairs it. When the contact point is more than 0.5
 * units from the object, MooveTo tweens the dog to a spot offset left of and below it and fixes
 * once it arrives. Otherwise it fixes in place: at once in normal mode, and in hard mode only
 * after Update has run the 0.5 second timer down. FixInjury dispatches on the tag, and other tags
 * do nothing.
 */
using UnityEngine;
using DG.Tweening;

public class FlyingDogBehaviour : MonoBehaviour {
    public SpeedCalculator speedCalculator;

    public Transform contactPoint;
    public ParticleSystem foam;
    private float offsetX = 1.5f;
    private float offsetY = 0.6f;
    private float timer = 0.5f;
    private bool readyToFix;
    private Animator dogAnimator;

    void Start()
    {
        dogAnimator = GetComponent<Animator>();
    }

    public void MooveTo(Vector2 pos, Gesture gesture, string injureTag)
    {
        if (Vector2.Distance(contactPoint.transform.position, gesture.pickedObject.transform.position) > 0.5f)
        {
            // Killing without completing drops the previous move and its pending fix, so only the
            // latest target is repaired on arrival.
            DOTween.Kill("dogMoove", false);
            transform.DOMove(new Vector2(gesture.pickedObject.transform.position.x - offsetX, gesture.pickedObject.transform.position.y - offsetY), 
                speedCalculator.GetDuration(contactPoint.transform.position, gesture.pickedObject.transform.position, 7.5f)).OnComplete(() => {
                FixInjury(injureTag, gesture);
            }).SetId("dogMoove");
        }
        else {
            readyToFix = true;
            // In hard mode repeated calls fix about every 0.5 seconds: the timer counts down from
            // 0.5, a fix resets it, and the next call sets readyToFix again.
            if (timer < 0f && GameManager.Instance.HardMode)
            {
                FixInjury(injureTag, gesture);
                readyToFix = false;
                timer = 0.5f;
            }
            else if (!GameManager.Instance.HardMode) {
                FixInjury(injureTag, gesture);
            }
        }
    }
    void FixInjury(string injureTag, Gesture gesture)
    {
        switch (injureTag)
        {
            case "fire":
                FireDefect fd = gesture.pickedObject.GetComponent<FireDefect>();
                fd.FixInjury();
                foam.Play();
                AudioController.PlaySound("firestopper", 0.5f);
                dogAnimator.SetTrigger("fire");
                break;
            case "hit":
                RockHitDefect rhd = gesture.pickedObject.GetComponent<RockHitDefect>();
                rhd.FixInjury();
                dogAnimator.SetTrigger("hammer");
                break;
            case "mecanism":
                AudioController.PlaySound("klych");
                ScrewDefect sd = gesture.pickedObject.GetComponent<ScrewDefect>();
                sd.FixInjury();
                dogAnimator.SetTrigger("kluch");
                break;
        }
    }
    void Update()
    {
        if (readyToFix && GameManager.Instance.HardMode) {
            timer -= Time.deltaTime;
            
        }
    }

    public void ResetDogAnim() {
        dogAnimator.SetTrigger("exit");
    }
}
