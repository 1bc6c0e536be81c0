/*
 * On contact with a Player-tagged object, the tornado kills all tweens, disables the spawner,
 * moves toward the dog's height while shrinking, and cuts slider progress by 3. Parallax speed
 * then swings from 120 to -500 and back, with motion blur rising and falling. When the speed
 * returns, DestroyObstacle re-enables the spawner, then shrinks and destroys every
 * "obstacle"-tagged object along with the tornado.
 */
using OBTAVEL_Prototype;
using DG.Tweening;
using UnityEngine;

public class TornadoObstacle : ObstacleAbstract
{
    public SliderProgress slider;
    public FreeParallax paralax;
    public UnityStandardAssets.ImageEffects.MotionBlur blur;
    public GameObject spawner;
    private GameObject dog;

    protected override void CollisionEffect()
    {
        // KillAll stops every running tween in the game, not only this object's, before the new
        // ones start.
        DOTween.KillAll();

        if (spawner != null)
        {
            spawner.SetActive(false);
        }

        transform.DOMove(new Vector2(gameObject.transform.position.x, dog.transform.localPosition.y + 1f), 1.0f);
        // Disabling the collider stops further trigger contacts from restarting the effect.
        transform.GetComponent<Collider2D>().enabled = false;
        slider.DecProgress(3f);
        DOVirtual.Float(0.0f, 0.8f, 1f, SetBlur);
        transform.DOScale(0f, 1f).SetEase(Ease.InBack);
        // Speed falls from 120 to -500 in 1 s, then returns to 120 in 0.3 s while the blur drops
        // from 0.8 to 0; only then is the obstacle removed.
        DOVirtual.Float(120f, -500f, 1.0f, SetSpeed)
            .OnComplete(() =>
            {
                DOVirtual.Float(0.8f, 0f, 0.3f, SetBlur);
                DOVirtual.Float(-500f, 120f, 0.3f, SetSpeed).OnComplete(DestroyObstacle);
            });
    }

    public override void DestroyObstacle()
    {
        if (spawner != null)
        {
            spawner.SetActive(true);
        }

        transform.GetComponent<Collider2D>().enabled = false;
        transform.DOScale(0f, 0.25f).SetEase(Ease.InBack).OnComplete(() =>
        {           
            DestroyAllObjects();
            
            if (gameObject != null) Destroy(gameObject);
        });
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            dog = collision.gameObject;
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

    private void SetBlur(float value)
    {
        blur.blurAmount = value;
    }

    private void DestroyAllObjects()
    {
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("obstacle");
        // The tornado is destroyed before these callbacks run, so its object is read now.
        GameObject self = gameObject;

        for (int i = 0; i < gameObjects.Length; i++)
        {
            int index = i;
            // Each tagged object shrinks over 0.25 s. Its callback destroys it unless it is the
            // tornado, and the callback for the last index also destroys the tornado.
            gameObjects[i].transform.DOScale(0f, 0.25f).SetEase(Ease.InBack).OnComplete(() => 
            {
                if (gameObjects[index] != self) Destroy(gameObjects[index]);

                if (index == gameObjects.Length - 1) Destroy(self);
            });
        }
    }
}
