using UnityEngine;
using DG.Tweening;
using System;

/// <summary>
/// Flies across the screen in a loop and drops the lighthouse when the screen is tapped.
/// </summary>
public class PlaneMinigame7 : MonoBehaviour
{
    [Tooltip("Speed of plane"), Range(1, 20)]
    public float speed;
    public GameObject lighthouse;
    private float timeStamp;
    public float coolDownPeriodInSeconds = 3f;

    void OnEnable()
    {
        EasyTouch.On_TouchStart += Tap;
    }
    void OnDisable()
    {
        EasyTouch.On_TouchStart -= Tap;
    }
    void Start()
    {
        // The right screen edge is converted to world space. The plane tweens one unit past it.
        var posX = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)).x;
        // The duration is 20 divided by speed. For example, a speed of 10 gives a 2-second pass,
        // and the loop restarts at the start position.
        transform.DOMoveX(posX + 1, 20*(1 / speed),false).SetLoops(-1).SetEase(Ease.Linear);
    }

    public void DropTheLightHouse()
    {
        // Taps inside the cooldown are ignored. With the default value, a drop can happen at most
        // once every 3 seconds.
        if (timeStamp <= Time.time)
        {
            timeStamp = Time.time + coolDownPeriodInSeconds;
            // A copy stays on the plane for the next drop.
            GameObject next = Instantiate(lighthouse, lighthouse.transform.parent);
            // Unparenting the lighthouse and making it non-kinematic lets physics take over, so it
            // falls on its own.
            lighthouse.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            lighthouse.GetComponent<Rigidbody2D>().isKinematic = false;
            lighthouse.transform.parent = null;
            MiniGame7 mg7 = lighthouse.GetComponent<LighthouseScript>().mg7;
            lighthouse = next;
            mg7.LightHouseCounter++;
            // The drop that spends the limit is judged once it has had its fall, by the end of the
            // cooldown.
            if (mg7.LightHouseCounter == mg7.lightHouseLimit)
                mg7.Invoke("EndGame", coolDownPeriodInSeconds);
        }
    }

    void Tap(Gesture gesture)
    {
        DropTheLightHouse();
    }
}
