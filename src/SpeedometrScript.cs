/*
 * Shows speed as a fraction of the plane's maxSpeed. Each frame it tweens a fill image toward that
 * ratio and sets the propeller animator's speed to it when the named state is playing.
 * SpeedConverter is protected, so subclasses reuse the same ratio.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SpeedometrScript : MonoBehaviour
{
    [Tooltip("Plane script"), SerializeField]
    public PlaneController planeScript;
    [Tooltip("Script that converting position to speed"), SerializeField]
    public PositionToSpeedConverter speedControll;
    [Tooltip("ScrewAnimator"), SerializeField]
    public Animator screwAnimator;
    [Tooltip("ScrewAnimator"), SerializeField]
    public string animName;

    private Image speedImage;

    void Start()
    {
        // Expects the fill Image on the third child of this object.
        speedImage = transform.GetChild(2).GetComponent<Image>();
    }


    void Update()
    {
        // A new one-second fill tween starts every frame toward the current ratio.
        speedImage.DOFillAmount(SpeedConverter(speedControll.Speed) ,1);
        if (screwAnimator.GetCurrentAnimatorStateInfo(0).IsName(animName))
        {
            screwAnimator.speed = SpeedConverter(speedControll.Speed);
        }
    }

    /// <summary>
    /// For example, speed 5 with maxSpeed 10 gives 0.5.
    /// </summary>
    protected float SpeedConverter(float speed)
    {
        return speed / planeScript.maxSpeed;
    }
}
