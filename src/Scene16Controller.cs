/*
 * Plays the waterfall drop as one chain of DOTween callbacks. The camera pans to x = 17 in 3.5 s,
 * then the water stops, the dog and parachute get drop triggers and the dog slides to local x =
 * 3.5 in 1.5 s. After that, timed calls play the fall sounds, drop the dog and load Scene14map.
 */
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using OBTAVEL_Prototype;
using UnityEngine;
using UnityEngine.UI;

public class Scene16Controller : MonoBehaviour
{
    public Transform mainCam;
    public Transform doge;
    public Animator dogeAnim;
    public Animator parachute;
    public ParticleSystem water1;
    public ParticleSystem water2;

    private void Start()
    {
        AudioController.PlayMusic("Vodopad");
        mainCam.DOMoveX(17, 3.5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            water1.Stop();
            water2.gameObject.SetActive(false);
            dogeAnim.SetTrigger("drop");
            parachute.SetTrigger("predrop");
            doge.DOLocalMoveX(3.5f, 1.5f).SetEase(Ease.Linear).OnComplete(() =>
            {
                DOVirtual.DelayedCall(1f, () =>
                {
                    // Random.Range with int arguments excludes the upper bound, so this plays
                    // "fallDown1" or "fallDown2".
                    AudioController.PlaySound("fallDown" + Random.Range(1, 3));
                });
                DOVirtual.DelayedCall(1.5f, () =>
                {
                    AudioController.PlaySound("zalet");
                    doge.DOLocalMoveY(-15f, 0.5f);
                    // The scene switch starts together with the 0.5 s fall tween, not after it.
                    SceneLoader.Instance.SwitchToScene(Scenes.Scene14map);
                });
            });
        });
    }
}
