/*
 * Plays a scripted dialog in a coroutine. It sets animator triggers and plays voice lines in turn,
 * waiting for each line's length before the next step. After the map and the final cheer, it waits
 * for the current animation clip instead. When the sequence ends, it loads the next minigame
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scene6_1Controller : MonoBehaviour
{
    public Animator barniAnim;
    public Animator biankaAnim;
    public Animator romeoAnim;

    void Start()
    {
        AudioController.PlayMusic("samolet_vnutri");
        AudioController.SetMusicVolume(0.5f);
        StartCoroutine(Scene6Dialog());
    }

    private IEnumerator Scene6Dialog()
    {
        biankaAnim.SetTrigger("talk");
        AudioController.PlaySound("pbn-9");
        yield return new WaitForSeconds(AudioController.GetSoundsLength("pbn-9"));
        biankaAnim.SetTrigger("exit");
        romeoAnim.SetTrigger("talk");
        AudioController.PlaySound("prm-25");
        yield return new WaitForSeconds(AudioController.GetSoundsLength("prm-25"));
        romeoAnim.SetTrigger("map");
        AudioController.PlaySound("Karta");
        // Gives the animator one frame to enter the triggered state, so LenthAnimation reads the
        // map clip and not the previous one.
        yield return null;
        yield return new WaitForSeconds(LenthAnimation(romeoAnim));
        romeoAnim.SetTrigger("talk");
        AudioController.PlaySound("prm-26");
        yield return new WaitForSeconds(AudioController.GetSoundsLength("prm-26"));
        romeoAnim.SetTrigger("exit");
        biankaAnim.SetTrigger("talk");
        AudioController.PlaySound("pbn-10");
        yield return new WaitForSeconds(AudioController.GetSoundsLength("pbn-10"));
        biankaAnim.SetTrigger("exit");
        romeoAnim.SetTrigger("talk");
        AudioController.PlaySound("prm-27");
        yield return new WaitForSeconds(AudioController.GetSoundsLength("prm-27"));
        // Romeo's talk trigger is set again for a second line in a row, with no exit between them.
        romeoAnim.SetTrigger("talk");
        AudioController.PlaySound("prm-28");
        yield return new WaitForSeconds(AudioController.GetSoundsLength("prm-28"));
        romeoAnim.SetTrigger("exit");
        biankaAnim.SetTrigger("yeah");
        yield return null;
        AudioController.PlaySound("pbn-22");
        yield return new WaitForSeconds(LenthAnimation(biankaAnim));

        LoadScene();
    }

    /// <summary>
    /// Returns the length of the first clip playing on layer 0; info[0] is read without a check, so
    /// a clip must be playing.
    /// </summary>
    private float LenthAnimation(Animator animator)
    {
        AnimatorClipInfo[] info = animator.GetCurrentAnimatorClipInfo(0);
        AnimationClip animaClip = info[0].clip;
        return animaClip.length;
    }

    private void LoadScene()
    {
        OBTAVEL_Prototype.SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.Scene7minigame);
    }
}
