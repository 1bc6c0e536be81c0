/*
 * Drives a timer slider for the take-off minigame. The first run, with restart true, fills it from
 * 0 to 1. When it fills, the plane is restarted, and a second timed fill then ends the round. In
 * easy mode that second fill triggers autopilot take-off; in hard mode it reloads the minigame
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using OBTAVEL_Prototype;
using UnityEngine;
using UnityEngine.UI;

public class SliderScript : MonoBehaviour
{
    [Tooltip("Time until slider will reach 100%"), SerializeField]
    public float time;
    [Tooltip("Plane controller script link"), SerializeField]
    public PlaneController plane;

    IEnumerator AnimateSliderOverride;
    private Slider way;

    void Start()
    {
        way = GetComponent<Slider>();
        // The coroutine is only created here. It does not run until StartCr is called.
        AnimateSliderOverride = AnimateSliderOverTime(0, 1, time,true);
        

    }

    private IEnumerator AnimateSliderOverTime(float from, float to, float seconds, bool restart)
    {
    
        float animationTime = 0.0f;
        // Time-based lerp from 0 toward 1; Mathf.Lerp clamps the final frame's overshoot.
        while (animationTime < seconds)
        {
            animationTime += Time.deltaTime;
            float lerpValue = animationTime / seconds;
            way.value = Mathf.Lerp(from, to, lerpValue);
            yield return null;
        }

        // Final runs only, excluding the 1→0 drain. Easy mode flies the plane away on autopilot;
        // hard mode reloads the minigame.
        if (GameManager.Instance.HardMode == false && restart == false && from!=1f)
        {
            plane.PlaneTakeOff(2f, false, true);
        }
        else if(restart==false && from != 1f )
        {
            SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.Scene3minigame);
        }

        if (restart == true)
        {
            // Disabling the plane's collider stops taps from picking it while the restart voice
            // lines play.
            plane.GetComponent<BoxCollider2D>().enabled = false;
            float delay = AudioController.PlaySound(new string[] { "pbn-4", "|| 0.2", "prm-11", "|| 0.2", "pbn-5", "|| 0.2", "prm-12" }, 0f);
            plane.PlaneRestar(5f);
            AnimateSliderOverride = AnimateSliderOverTime(to, from,2f, false);
            StartCoroutine(AnimateSliderOverride);
            DOVirtual.DelayedCall(delay, () =>
            {
                plane.GetComponent<BoxCollider2D>().enabled = true;
                AnimateSliderOverride = AnimateSliderOverTime(from, to, time, false);
                StartCoroutine(AnimateSliderOverride);
                
            },true);
        }

    }
    public void StopaCr()
    {
        // Stops whichever run AnimateSliderOverride currently references.
        StopCoroutine(AnimateSliderOverride);
    }

    public void StartCr()
    {
        StartCoroutine(AnimateSliderOverride);
    }
   
}
