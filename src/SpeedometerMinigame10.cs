/*
 * Holds a spin speed that taps raise in fixed steps and a coroutine lowers after a delay. It shows
 * the speed as an image fill and a screw animation speed, both as speed divided by maxSpinSpeed.
 * It raises OnReachedMaxSpeed once, when the fill reaches 0.98.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SpeedometerMinigame10 : MonoBehaviour
{
    [HideInInspector] public float spinSpeed;

    private Image speedImage;

    private Animator screwAnimator;

    [Header("Speedometer settings")] public float maxSpinSpeed = 200f;

    public float spinSpeedDelta = 5f;

    public delegate void ReachedMaxSpeedHandler();
    public event ReachedMaxSpeedHandler OnReachedMaxSpeed;
            
    private bool maxSpeedReached;

    private void Start()
    {
        // Relies on child order: child 1 holds the screw Animator and child 2 the fill Image.
        screwAnimator = transform.GetChild(1).GetComponent<Animator>();
        speedImage = transform.GetChild(2).GetComponent<Image>();
    }

    private void Update()
    {
        screwAnimator.speed = SpeedConverter(spinSpeed);
        if (speedImage.fillAmount >= 0.98 && maxSpeedReached == false)
        {
            // The flag keeps the event to a single raise even if the fill stays high.
            maxSpeedReached = true;
            OnReachedMaxSpeed.Invoke();
        }
    }

    public void SpeedUp()
    {
        // With the defaults 200 and 5, the speed climbs in steps of 5 to exactly 200; a step that
        // would pass the maximum is skipped.
        if (spinSpeed <= maxSpinSpeed - spinSpeedDelta)
        {
            spinSpeed += spinSpeedDelta;
        }
    }

    public void SetFillAmount()
    {
        // The fill tweens over 1 s, so it trails spinSpeed and the 0.98 check fires only as the
        // tween catches up.
        speedImage.DOFillAmount(SpeedConverter(spinSpeed), 1f);
    }

    public IEnumerator SpeedDown(float delay)
    {
        yield return new WaitForSeconds(delay);

        while (spinSpeed > spinSpeedDelta)
        {
            // Falls by a tenth of the step per frame (0.5 with the default 5) until it is at or
            // below one step, then snaps to 0.
            spinSpeed -= spinSpeedDelta / 10f;
            speedImage.fillAmount = SpeedConverter(spinSpeed);
            yield return null;
        }

        spinSpeed = 0f;
        speedImage.fillAmount = SpeedConverter(spinSpeed);
    }

    private float SpeedConverter(float speed)
    {
        return speed / maxSpinSpeed;
    }
}
