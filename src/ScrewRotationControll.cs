using UnityEngine;

public class ScrewRotationControll : SpeedometrScript
{
    float volumeEngine;
    // Start is called before the first frame update
    void Start()
    {
        screwAnimator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (screwAnimator.GetCurrentAnimatorStateInfo(0).IsName(animName))
        {
            // The screw speed also follows the plane's post-tap multiplier.
            screwAnimator.speed = SpeedConverter(speedControll.Speed)*planeScript.SpeedUpScrewCoef;
            // Engine volume is a quarter of normalized speed, capped at 0.25. Speed at maxSpeed
            // reaches exactly 0.25.
            volumeEngine = SpeedConverter(speedControll.Speed/4);
            if (volumeEngine > 0.25)
            {
                volumeEngine = 0.25f;
            }
            planeScript.engine.volume = volumeEngine;
        }
    }
}
