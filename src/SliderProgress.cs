/*
 * Drives a minigame timer on a Slider whose value rises as elapsed time over sliderTime unless
 * paused, while DecProgress pushes it back. When the value reaches 1, it removes the spawner and
 * hides the child of each object named SpawnPoint (1). It then kills all tweens and runs
 * EndMinigame, which stops the rain, raises the river and slows the parallax to zero. Finally it
 * saves progress 7 and switches to the map scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EasyMobile;
using OBTAVEL_Prototype;
using UnityEngine.SceneManagement;

public class SliderProgress : MonoBehaviour
{
	public FreeParallax paralax;
	public float sliderTime = 30;
	public GameObject[] clouds;
	public GameObject spawner;
	public ParticleSystem rain;
	public Transform river;
	private float timeLeft;
	private bool isPause;
	private bool endGame;
	private float step;

    public bool EndGame
    {
        get
        {
            return endGame;
        }

        set
        {
            endGame = value;
        }
    }

    private Slider slider;

	void Start ()
	{
        // Fog clouds are collected once, 5 s after start.
        DOVirtual.DelayedCall(5f, delegate {
            clouds = GameObject.FindGameObjectsWithTag("fogg");
        });
		slider = GetComponent<Slider>();
	}
	public void GoToFinish (float time)
	{
	}
	public void StopSlider ()
	{
		isPause = true;
	}
	public void ResumeSlider ()
	{
		isPause = false;
	}
	void Update ()
	{
		if (!isPause)
		{
			timeLeft += Time.deltaTime;
			// With sliderTime 30, 15 s of unpaused play gives a value of 0.5.
			slider.value = timeLeft / sliderTime;
		}
		// Setting EndGame below keeps this block from running again on later frames.
		if (slider.value == 1 && !EndGame)
		{
            spawner.GetComponent<ObjectChekerBehaviour2>().enabled = false;
            DestroyImmediate(spawner);

            GameObject[] go = FindObjectsOfType(typeof(GameObject)) as GameObject[];

            for (var i = 0; i < go.Length; i++)
            {
                if (go[i].name == "SpawnPoint (1)"  &&  go[i].transform.childCount != 0)
                {
					go[i].transform.GetChild(0).gameObject.SetActive(false);
                }
            }

            EndGame = true;
            // Killing every tween first leaves the tweens started by EndMinigame as the only ones
            // running.
            DOTween.Clear();
            DOTween.KillAll();
            StartCoroutine(EndMinigame());
        }
	}

	public void DecProgress(float coeff)
    {
        timeLeft -= coeff;
        // While unpaused, the next Update recomputes the value from timeLeft, so this direct drop
        // of 0.016 per unit lasts only while paused.
        slider.value -= 0.016f * coeff;
    }

    IEnumerator EndMinigame()
    {
        yield return new WaitForSeconds(5f);
        AudioController.Release();
        rain.Stop();
		river.DOMoveY(4.6f, 3f);
		DOVirtual.Float(paralax.Speed, 0, 3f, x => SetSpeed(x)).OnComplete(
			() => 
			{
                GameManager.Instance.SaveGameProgress(7);
                SceneLoader.Instance.SwitchToScene(Scenes.Scene14map);
            }
		);
	}

    void SetSpeed(float value)
    {
        paralax.Speed = value;
    }
}
