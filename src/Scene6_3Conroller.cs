/*
 * Plays an in-plane dialogue cutscene: after one actor's stuck animation, a coroutine plays five
 * voice lines in turn, setting talk on the speaker, waiting for the sound's length and setting
 * exit, and then loads the next minigame scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using OBTAVEL_Prototype;

public class Scene6_3Conroller : MonoBehaviour
{
    public Animator biankaAnim;
    public Animator romeoAnim;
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
        romeoAnim.SetTrigger("stuck");
        // Waits one frame so the animator has acted on the trigger before the current clip's
        // length is read.
        yield return null;
        yield return new WaitForSeconds(LenthAnimation(romeoAnim));
        romeoAnim.SetTrigger("talk");
        AudioController.PlaySound("prm-41");
        yield return new WaitForSeconds(AudioController.GetSoundsLength("prm-41"));

        // Each speaker gets exit before the next one talks, so only one actor is in its talk state
        // at a time.
        romeoAnim.SetTrigger("exit");
        biankaAnim.SetTrigger("talk");
        AudioController.PlaySound("pbn-12");
        yield return new WaitForSeconds(AudioController.GetSoundsLength("pbn-12"));

        biankaAnim.SetTrigger("exit");
        barniAnim.SetTrigger("talk");
        AudioController.PlaySound("pbr-5");
        yield return new WaitForSeconds(AudioController.GetSoundsLength("pbr-5"));

        barniAnim.SetTrigger("exit");
        romeoAnim.SetTrigger("talk");
        AudioController.PlaySound("prm-42");
        yield return new WaitForSeconds(AudioController.GetSoundsLength("prm-42"));

        romeoAnim.SetTrigger("exit");
        barniAnim.SetTrigger("talk");
        AudioController.PlaySound("pbr-6");
        yield return new WaitForSeconds(AudioController.GetSoundsLength("pbr-6"));

        barniAnim.SetTrigger("exit");
        SceneLoader.Instance.SwitchToScene(Scenes.Scene8minigame4);
    }

    float LenthAnimation (Animator animator)
    {
        // Uses the first clip of layer 0's current state, so that state must hold at least one
        // clip.
        AnimatorClipInfo[] animatorinfo = animator.GetCurrentAnimatorClipInfo(0);
        AnimationClip myanimatorclip = animatorinfo[0].clip;
        return myanimatorclip.length;
    }
}
