/*
 * Door-knob tapping minigame. Each touch speeds up the speedometer and restarts its SpeedDown
 * coroutine, so speed decays once taps pause for waitForTapTime. Update turns the knob from
 * spinSpeed. When the speedometer raises OnReachedMaxSpeed, a timed cutscene zooms the camera,
 * opens the door and walks the actor out, then saves progress and loads the map. Hint phrases play
 * every 5 to 8 seconds until then.
 */
using UnityEngine;
using System.Collections;
using OBTAVEL_Prototype;
using DG.Tweening;

public class Scene8minigame4door : MonoBehaviour {
	public Scene8Actor actor;
	public Transform door; 
	public Transform doorKnob;
	public Transform doorWaypoint;

	public SpeedometerMinigame10 speedometer;

	public float waitForTapTime = 1f;

	bool minigameEnd;

	IEnumerator SpeedometerSpeedDown;
	Vector3 knobRotation;

	Camera mainCamera;

	void OnEnable() {
		EasyTouch.On_TouchStart += OnTouchStart;
		speedometer.OnReachedMaxSpeed += EndMinigame;
	}

	void OnDisable() {
		EasyTouch.On_TouchStart -= OnTouchStart;
		speedometer.OnReachedMaxSpeed -= EndMinigame;
	}

	void Start () {
		AudioController.PlaySound (new string[] { "||0.5", "prm-47" });

		knobRotation = doorKnob.rotation.eulerAngles;

		mainCamera = Camera.main;
		// This sets DOTween's global default, so later tweens created anywhere without an explicit
		// ease are linear.
		DOTween.defaultEaseType = Ease.Linear;
		StartCoroutine (PlayPhraseRepeatedly ());
	}

	void Update() {
		if(!minigameEnd) {
			// Example: a spinSpeed of 100 turns the knob to -60 degrees on z.
			knobRotation.z = -speedometer.spinSpeed * 0.6f;
			doorKnob.localRotation = Quaternion.Euler (knobRotation);
		}
	}

	void OnTouchStart(Gesture gesture) {
		if(!minigameEnd) {
			AudioController.StopSound ("door_knob");
			AudioController.PlaySound ("door_knob");
			speedometer.SpeedUp ();
			speedometer.SetFillAmount ();
			// Stopping the previous decay keeps only one SpeedDown coroutine running, so each tap
			// restarts the wait before speed falls.
			if(SpeedometerSpeedDown != null) StopCoroutine (SpeedometerSpeedDown);
			SpeedometerSpeedDown = speedometer.SpeedDown (waitForTapTime);
			StartCoroutine (SpeedometerSpeedDown);
		}
	}

	void EndMinigame() {
		StartCoroutine (EndMinigameCoroutine ());
	}

	IEnumerator EndMinigameCoroutine() {
		// Setting this first stops the knob updates, touch handling and the phrase loop for the
		// rest of the cutscene.
		minigameEnd = true;
		speedometer.gameObject.SetActive (false);
		yield return new WaitForSeconds (1f);
		mainCamera.DOOrthoSize(5f, 1f).SetEase(Ease.InOutSine);
		mainCamera.transform.DOMove (new Vector3 (0, 0, mainCamera.transform.position.z), 1f).SetEase (Ease.InOutSine);
		yield return new WaitForSeconds (1.5f);
		door.DORotate (new Vector3 (0, 125, 0), 1f);
		AudioController.PlaySound ("dver");
		yield return new WaitForSeconds (1f);
		AudioController.PlaySound ("veter");
		actor.SetTrigger ("walk");
		actor.transform.DOMove (doorWaypoint.position, 1f).OnComplete (() => {
			actor.SetTrigger ("exit");
		});
		yield return new WaitForSeconds (1.2f);
		actor.SetTrigger ("up");
		yield return new WaitForSeconds (0.5f);
		actor.transform.DOMoveY (actor.transform.position.y + 1f, 0.2f);
		yield return new WaitForSeconds (0.5f);
		actor.GetComponent<MeshRenderer> ().sortingOrder = 1;
		actor.transform.DOMoveX (actor.transform.position.x + 5f, 1f);
		yield return new WaitForSeconds (1f);
		EndScene ();
	}

	void EndScene() {
		GameManager.Instance.SaveGameProgress (4);
		SceneLoader.Instance.SwitchToScene(Scenes.Scene14map);
	}

	IEnumerator PlayPhraseRepeatedly() {
		// The int Range gives 5 to 8 seconds; the loop is checked after the wait, so no phrase
		// plays once the minigame has ended.
		yield return new WaitForSeconds (Random.Range (5, 9));
		if(!minigameEnd) {
			PlayRandomPhrase ();
			StartCoroutine (PlayPhraseRepeatedly ());
		}
	}

	void PlayRandomPhrase() {
		int phraseIndex = Random.Range (0, 3);
		switch(phraseIndex) {
		case 0:
			AudioController.PlaySound ("prm-48");
			break;
		case 1:
			AudioController.PlaySound ("prm-49");
			break;
		case 2:
			AudioController.PlaySound ("prm-50");
			break;
		}
	}
}
