/*
 * Plays a flight cutscene: an engine loop at volume 0.2, the plane bobbing and flying to x -6.5
 * over 10 s, and a voice line after 2 s. Update watches the ruin's local x: once it is above 17
 * the ruin's first child is shown, and once it later drops below 0.1 the ending starts. The ending
 * slows the parallax to zero over 7 s, shows the light wall and sends the plane off to x 13, and
 * the scene switches when the parallax stops.
 */
using DG.Tweening;
using OBTAVEL_Prototype;
using UnityEngine;
using Random = UnityEngine.Random;

public class Scene5Controller : MonoBehaviour
{
    public GameObject ruin;
    public FreeParallax parallax;
    public GameObject lightWall;
    public Transform plane;

    /// <summary>
    /// Each flag makes its stage fire only once.
    /// </summary>
    private bool ruinOn;
    private bool slowdown;

    private AudioSource engine;

    // Use this for initialization
    void Start()
    {
        engine = GetComponent<AudioSource>();
        AudioController.PlayStream(engine);
        engine.volume = 0.2f;
        FLyAnim();
        plane.transform.DOMoveX(-6.5f, 10);
        DOVirtual.DelayedCall(2, () => { AudioController.PlaySound("prm-24"); });
    }

    // Update is called once per frame
    void Update()
    {
        if (!ruinOn)
        {
            if (ruin.transform.localPosition.x > 17)
            {
                ruinOn = true;
                ruin.transform.GetChild(0).gameObject.SetActive(true);
            }
        }

        if (!slowdown)
        {
            // Fires once when the ruin, after it has been shown, reaches x 0.1 or passes it, however
            // far a frame carries it.
            if (ruinOn)
            {
                if (ruin.transform.localPosition.x < 0.1f && ruinOn)
                {
                    slowdown = true;
                    ParallaxSlowdown();
                    // InQuart makes the plane start slowly and speed up toward x 13.
                    plane.DOMoveX(13, 5).SetEase(Ease.InQuart);
                }
            }
        }
    }

    private void FLyAnim()
    {
        float time = RandomValues(0, 0.25f);
        float offset = RandomValues(-0.05f, 0.05f);
        // The same bob as in Scene4Controller, with an offset in ±0.05.
        plane.transform.DOLocalMoveY(plane.transform.position.y + offset, time, false).OnComplete(() =>
        {
            plane.transform.DOLocalMoveY(plane.transform.position.y - offset, time, false).OnComplete(FLyAnim).SetId("fly");
        }).SetId("fly");
    }

    private float RandomValues(float min, float max)
    {
        return Random.Range(min, max);
    }

    private void ParallaxSlowdown()
    {
        // Tweens from the current parallax speed to 0 over 7 s, writing each value through
        // SetParallaxSpeed; the scene switches only when that tween completes.
        DOVirtual.Float(parallax.Speed, 0, 7, SetParallaxSpeed)
            .OnComplete(SwitchScene);
        lightWall.SetActive(true);
        AudioController.PlaySound("mystery");
    }

    private void SetParallaxSpeed(float value)
    {
        parallax.Speed = value;
    }

    private void SwitchScene()
    {
        SceneLoader.Instance.SwitchToScene(Scenes.Scene6_1);
    }
}
