/*
 * Acts as a landing target: the first object to enter its trigger lowers the minigame's remaining
 * point count and glides onto the first child in 0.5 seconds, after which one UI lighthouse is
 * removed and the minigame checks for an end.
 */
using DG.Tweening;
using OBTAVEL_Prototype;
using UnityEngine;

public class LandingPoint : MonoBehaviour
{
    private bool isComplete;
    private Transform childPoint;
    private GameObject glow;

    public MiniGame7 mg7;
    public PlaneMinigame7 plane;
    public SpriteRenderer blink;
    private int blinkSound;
    
    void Start()
    {
        childPoint = transform.GetChild(0);
        glow = transform.GetChild(1).gameObject;
    }
    private void LighthouseSound()
    {
        // Plays on the third call and then on every second call, because the reset to 0 is
        // followed by the increment to 1.
        if (blinkSound == 2)
        {
            blinkSound = 0;
            AudioController.PlaySound("lighthouse", 0.35f);
        }
        blinkSound++;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!isComplete)
        {
            isComplete = true;
            mg7.pointsToSpawn--;
            other.transform.DOMove(childPoint.position, 0.5f).OnComplete(() => 
            {
                mg7.uiLightHouses.RemoveAt(mg7.uiLightHouses.Count - 1);
                mg7.EndGame();
            });
        }
    }
}
