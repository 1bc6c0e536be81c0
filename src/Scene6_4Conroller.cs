/*
 * Plays a second in-plane dialogue: one actor slides down while the other plays a stuck animation,
 * four voice lines alternate between the two, and after a final front animation the scene switches
 * to another minigame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using OBTAVEL_Prototype;

public class Scene6_4Conroller : MonoBehaviour
{
    public Animator biankaAnim;
    public Animator barniAnim;

    // Start is called before the first frame update
    void Start()
    {
        AudioController.PlayMusic("samolet_vnutri");
        AudioController.SetMusicVolume(0.5f);
        StartCoroutine(Scene6Dialog());
    }

    IEnumerator Scene6Dialog()
    {
        // The five-second slide to y = -5.5 is not awaited, so it runs alongside the dialogue.
        barniAnim.GetComponent<Transform>().DOMoveY(-5.5f, 5);
        biankaAnim.SetTrigger("stuck");
        // One frame lets the animator enter the new state, so the wait uses its clip's length and
        // not the previous clip's.
        yield return null;
        yield return new WaitForSeconds(LenthAnimation(biankaAnim));
        biankaAnim.SetTrigger("talk");
        AudioController.PlaySound("pbn-13");
        yield return new WaitForSeconds(AudioController.GetSoundsLength("pbn-13"));

        biankaAnim.SetTrigger("exit");
        barniAnim.SetTrigger("talk");
        AudioController.PlaySound("pbr-7");
        yield return new WaitForSeconds(AudioController.GetSoundsLength("pbr-7"));

        barniAnim.SetTrigger("exit");
        biankaAnim.SetTrigger("talk");
        AudioController.PlaySound("pbn-14");
        yield return new WaitForSeconds(AudioController.GetSoundsLength("pbn-14"));

        biankaAnim.SetTrigger("exit");
        barniAnim.SetTrigger("talk");
        AudioController.PlaySound("pbr-8");
        yield return new WaitForSeconds(AudioController.GetSoundsLength("pbr-8"));

        barniAnim.SetTrigger("exit");
        biankaAnim.SetTrigger("front");
        // The same one-frame wait comes before the front clip is timed, so the scene switch
        // follows its full length.
        yield return null;
        yield return new WaitForSeconds(LenthAnimation(biankaAnim));

        SceneLoader.Instance.SwitchToScene(Scenes.Scene11minigames);
    }

    float LenthAnimation(Animator animator)
    {
        // Layer 0's current state must hold at least one clip.
        AnimatorClipInfo[] animatorinfo = animator.GetCurrentAnimatorClipInfo(0);
        AnimationClip myanimatorclip = animatorinfo[0].clip;
        return myanimatorclip.length;
    }
}
