/*
 * A ball-lightning obstacle that, on touching the player, takes 5 off the progress timer, turns
 * off the spawner and plays the dog's flash trigger. It also shrinks away every object tagged
 * obstacle, then pushes motion blur and parallax speed out and back. CollisionEffect chains two
 * pairs of DOTween tweens. The second pair starts only when the first parallax tween completes,
 * and its completion calls DestroyObstacle, which brings back the spawner and the fly trigger.
 */
using UnityEngine;
using DG.Tweening;

public class BallLightningObstacle : ObstacleAbstract
{
    public SliderProgress slider;
    public FreeParallax paralax;
    public UnityStandardAssets.ImageEffects.MotionBlur blur;
    public GameObject spawner;
    public Animator dogAnimator;

    public ParticleSystem[] lightning;

    protected override void CollisionEffect()
    {
        // DecProgress takes 5 seconds off elapsed time and lowers the slider by 0.016 × 5 = 0.08.
        slider.DecProgress(5);

        if(spawner != null)
        {
            spawner.SetActive(false);
        }
        dogAnimator.ResetTrigger("fly");
        dogAnimator.SetTrigger("flash");
        DestroyAllObjects();
        DOVirtual.Float(blur.blurAmount, 0.8f, 1.5f, x => SetBlur(x));
        DOVirtual.Float(paralax.Speed, -1000, 1.5f, x => SetSpeed(x)).OnComplete(() =>
            {
                // The return tweens start from the blur and speed values read at the moment this
                // callback runs.
                DOVirtual.Float(blur.blurAmount, 0, 0.3f, x => SetBlur(x));
                DOVirtual.Float(paralax.Speed, 120, 0.3f, x => SetSpeed(x)).OnComplete(() => { DestroyObstacle(); });
            });
    }

    public override void DestroyObstacle()
    {
        dogAnimator.ResetTrigger("flash");
        dogAnimator.SetTrigger("fly");
        if (spawner != null)
        {
            spawner.SetActive(true);
        }
        // The obstacles' clearing may have destroyed this one already.
        if (this != null)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            CollisionEffect();
        }
    }

    protected override void Start()
    {
    }

    void SetSpeed(float value)
    {
        paralax.Speed = value;
    }
    void SetBlur(float value)
    {
        blur.blurAmount = value;
    }

    void DestroyAllObjects()
    {
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("obstacle");
        for (var i = 0; i < gameObjects.Length; i++)
        {
            // Each callback captures its own index, not the shared loop variable.
            int index = i;
            gameObjects[i].transform.DOScale(0, 0.25f).SetEase(Ease.InBack).OnComplete(() =>
            {
                if (gameObjects[index] != this.gameObject)
                {
                    Destroy(gameObjects[index]);
                }
                // Only the callback for the last array entry destroys this obstacle's own object,
                // after the other scale tweens have been started.
                if(index == gameObjects.Length - 1)
                {
                    Destroy(this.gameObject);
                }
            });
        }
    }
}
