using OBTAVEL_Prototype;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// On the first Player contact, the cloud stops the slider, switches the dog and parachute
/// animators to walk/off, disables the spawner, toggles the rain and sets scrolling to 0.
/// DestroyObstacle reverses these steps: it recolors the particles, disables the collider, resumes
/// the slider, toggles the rain back if a hit occurred, restores fly/on and eases scrolling to 120
/// over 0.5 s.
/// </summary>
public class СloudObstacle : ObstacleAbstract
{
    public SliderProgress slider;
    public RainSwitcherLIKEAGOD rain;
    public FreeParallax paralax;
    public GameObject spawner;
    public Animator dogAnimator;
    public Animator parachuteAnimator;
    /// <summary>
    /// Limits the hit to one per cloud, and tells DestroyObstacle whether the rain was toggled and
    /// must be toggled back.
    /// </summary>
    bool collisionTrue = false;
    /// <summary>
    /// Particle start color applied when the cloud is cleared.
    /// </summary>
    Color32 blue = new Color32(5,165,255,255);
    protected override void CollisionEffect()
    {
        if (spawner != null)
        {
            spawner.SetActive(false);
        }

        rain.StwichRaine();
        // A zero-length tween, so scrolling drops to 0 at once.
        DOVirtual.Float(paralax.Speed, 0f, 0f, SetSpeed);
    }

    public override void DestroyObstacle()
    {
        GetComponent<ParticleSystem>().startColor = blue;
        transform.GetComponent<Collider2D>().enabled = false;
        slider.ResumeSlider();
        if (collisionTrue) rain.StwichRaine();
        // Clearing the opposite trigger first keeps a pending "walk" from firing after "fly".
        dogAnimator.ResetTrigger("walk");
        dogAnimator.SetTrigger("fly");
        parachuteAnimator.ResetTrigger("off");
        parachuteAnimator.SetTrigger("on");
        DOVirtual.Float(paralax.Speed, 120f, 0.5f, SetSpeed);

        if (spawner != null)
        {
            spawner.SetActive(true);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !collisionTrue)
        {
            slider.StopSlider();
            collisionTrue = true;
            dogAnimator.ResetTrigger("fly");
            dogAnimator.SetTrigger("walk");
            parachuteAnimator.ResetTrigger("on");
            parachuteAnimator.SetTrigger("off");
            CollisionEffect();
        }
    }

    protected override void Start()
    {
        
    }

    private void SetSpeed(float value)
    {
        paralax.Speed = value;
    }

    private void DestroyAllObjects()
    {
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("obstacle");

        for (int i = 0; i < gameObjects.Length; i++)
        {
            int index = i;
            gameObjects[i].transform.DOScale(0f, 0.25f).SetEase(Ease.InBack).OnComplete(() =>
            {
                if (gameObjects[index] != gameObject) Destroy(gameObjects[index]);
            });
            if (i == gameObjects.Length) Destroy(gameObject);
        }
    }
}
