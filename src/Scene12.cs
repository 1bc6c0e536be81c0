/*
 * Plays a scripted rain scene. A coroutine alternates voice lines with sound effects and fires the
 * exit triggers of the bianka and barney animators at set points. Each wait is taken from the
 * length of a clip, so the timing follows the audio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Scene12 : MonoBehaviour
{
    public Transform plane;
    public ParticleSystem rain;
    public SpriteRenderer darkness;
    public SpriteRenderer blackSky;
    public Transform clouds;

    [Header("Actors")]
    public GameObject barney;
    public GameObject bianka;
	public GameObject fakeBarney;
	public GameObject fakeBianka;
    
	Animator biankaAnimator;
	Animator barneyAnimator;

    void Start()
    {
        AudioController.PlaySound("drain");
		biankaAnimator = bianka.GetComponent<Animator>();
		barneyAnimator = barney.GetComponent<Animator>();

		// This is a global DOTween setting, so it applies to every tween created afterwards that
		// sets no ease of its own.
		DOTween.defaultEaseType = Ease.Linear;

		StartCoroutine(StartAnimation());
    }

	IEnumerator StartAnimation()
	{
		AudioController.PlaySound("say1-6");

		// Firing the exit 1.3 s before say1-6 ends lets it overlap the end of that line.
		yield return new WaitForSeconds(AudioController.GetSoundsLength("say1-6") - 1.3f);
		biankaAnimator.SetTrigger("exit");

		yield return new WaitForSeconds(0.1f);
		AudioController.PlaySound("biankascorp");

		yield return new WaitForSeconds(AudioController.GetSoundsLength("biankascorp"));
		AudioController.PlaySound("dogavai");

		yield return new WaitForSeconds(AudioController.GetSoundsLength("dogavai"));
		AudioController.PlaySound("say1-7");

		// The barney exit fires halfway through say1-7.
		yield return new WaitForSeconds(AudioController.GetSoundsLength("say1-7") / 2);
		barneyAnimator.SetTrigger("exit");

		yield return new WaitForSeconds(0.1f);
		AudioController.PlaySound("barneyscorp");

		// say1-8 begins 1.2 s before barneyscorp ends.
		yield return new WaitForSeconds(AudioController.GetSoundsLength("barneyscorp") - 1.2f);
		AudioController.PlaySound("say1-8");
	}
}
