/*
 * Plays an in-flight cutscene: the plane jitters in an endless tween loop while a coroutine plays
 * two voice lines, then a lightning strike knocks the plane down and back, and the next scene
 * loads. Every jitter tween carries the id "fly" so that the strike can stop the loop before it
 * moves the plane itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using OBTAVEL_Prototype;
using DG.Tweening;

public class Scene6_2Controller : MonoBehaviour
{
    public ParticleSystem bolt;
    public GameObject plane;
    [Header("Actors")]
    public Animator romeo;
    public Animator bianka;
    public Animator barney;
    // Start is called before the first frame update
    void Start()
    {
        FLyAnim();
        StartCoroutine(Scene6Dialog());
    }

    void FLyAnim()
    {
        float time = RandomValues (0f, 0.25f);
        float offset = RandomValues(-0.1f, 0.1f);
        // Moves the plane by the same random offset on both axes and then back, each leg taking
        // the same random 0 to 0.25 seconds, then calls itself to begin another cycle.
        plane.transform.DOMove(new Vector2(plane.transform.position.x+offset, plane.transform.position.y+ offset), time).OnComplete(() => 
        {
            plane.transform.DOMove(new Vector2(plane.transform.position.x-offset, plane.transform.position.y-offset), time).OnComplete(FLyAnim).SetId("fly");
        }).SetId("fly");
    }

    float RandomValues(float min, float max)
    {
        return Random.Range(min, max);
    }

    IEnumerator Scene6Dialog() 
    {
        barney.SetTrigger("talk");
        AudioController.PlaySound("pbr-3");
        yield return new WaitForSeconds(AudioController.GetSoundsLength ("pbr-3"));
        
        barney.SetTrigger("exit");
        romeo.SetTrigger("talk");        
        AudioController.PlaySound("prm-39");
        yield return new WaitForSeconds(AudioController.GetSoundsLength("prm-39") + 0.5f);

        romeo.SetTrigger("exit");
        AudioController.PlaySound("Lightning1");
        DOVirtual.DelayedCall(0.1f, () => 
        {
            GetComponent<WeatherControll>().ThunderBoltPunch(2.5f, new Vector2(3.62f, -0.1f));
            // Stops the jitter loop so it does not fight the knock-down tweens; the loop starts
            // again once the plane is back at the origin.
            DOTween.Kill("fly");
            plane.transform.DORotate(new Vector3(0, 0, -7), 0.5f);
            plane.transform.DOMove(new Vector2(-1, -2), 0.5f).OnComplete(() => 
            {
                plane.transform.DORotate(Vector3.zero, 1f);
                plane.transform.DOMove(Vector2.zero, 1f).OnComplete(FLyAnim);
                AudioController.PlaySound("pbn-11");
                AudioController.PlaySound("prm-40");
                // These three voice lines start together, and the scene switches one second later
                // whatever their lengths.
                AudioController.PlaySound("pbr-4");
                DOVirtual.DelayedCall(1f, () =>
                {
                    AudioController.StopMusic(AudioController.GetMusicSrc());
                    SceneLoader.Instance.SwitchToScene(Scenes.Scene6_3);
                });
            });
        });
    }

}
