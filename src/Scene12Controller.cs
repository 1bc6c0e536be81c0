/*
 * Runs the jungle-clearing scene. Start picks a background and sets the shared obstacle counter
 * from SceneIndexSaver.sceneIndex. EasyTouch taps are sent to obstacles and lianas, which lower
 * the counter themselves. When the counter reaches zero, Update walks both characters off, plays a
 * final voice line and loads the walking scene after it.
 */
using UnityEngine;
using OBTAVEL_Prototype;
using System.Collections.Generic;
using DG.Tweening;

public class Scene12Controller : MonoBehaviour {

	public List<GameObject> background;
	public ToolsController toolChooser;
	public GameObject arrows;
	public GameObject bianka;
	public GameObject barni;
	private bool rope;
	public bool Rope { 
		get{ 
			return rope;
		}
		set{ 
			rope = value;
		}
	}
	private bool endGame;
	private int sceneIndex;

	void OnEnable(){
		// The handler is added in OnEnable and removed in OnDisable, so a disabled controller gets
		// no taps.
		EasyTouch.On_TouchStart += Tap;
	}

	void OnDisable(){
		EasyTouch.On_TouchStart -= Tap;
	}

	void Start(){
		ChooseSceneSettings(SceneIndexSaver.sceneIndex);
	}

	void NextScene(){
		SceneLoader.Instance.SwitchToScene(Scenes.Scene18minigame12walk);
	}

	public void Update(){
		if (GameManager.Instance.ObstacleCountScene18 == 0 && !endGame){
			endGame = true;
			bianka.GetComponent<Animator>().SetTrigger("walk");
			barni.GetComponent<Animator>().SetTrigger("walk");
			bianka.transform.DOMove(new Vector2(-0.2f,-1.8f),7);
			barni.transform.DOMove(new Vector2(-0.2f,-1.8f),7);
			bianka.transform.DOScale(new Vector2(0.7f,0.7f),7);
			// The negative x scale keeps this character mirrored while it shrinks.
			barni.transform.DOScale(new Vector2(-0.7f,0.7f),7);
			// The integer Random.Range excludes 26, so this gives pbn-23 to pbn-25, replaced by
			// pbr-25 about half the time.
			string finalVoice = "pbn-" + Random.Range(23,26);
			if (Random.value > 0.5f){
				finalVoice = "pbr-25";
			}
			// The value PlaySound returns is used as the delay in seconds before NextScene runs.
			Invoke("NextScene",AudioController.PlaySound(finalVoice));
		}
	}

	private void Tap(Gesture gesture){
		if (gesture.pickedObject == null){
			return;
		}
		// Every ObstaclesInJungle gets the tap, whatever tool is chosen.
		if (gesture.pickedObject.GetComponent<ObstaclesInJungle>() != null){
			gesture.pickedObject.GetComponent<ObstaclesInJungle>().Tap();
		}
		// The knife cuts one liana at a time; Lian clears Rope when its cut is done.
		LianSpecialEdition lian = gesture.pickedObject.GetComponent<LianSpecialEdition>();
		if (lian != null && !lian.isCutted && toolChooser.currentTool == tools.knife && !Rope){
			lian.isCutted = Rope = true;
			lian.GetComponent<Lian>().Destroy();
		}
	}

	/// <summary>
	/// Each case advances the saved index for the next visit and sets how many obstacles must be
	/// cleared; for example, index 4 sets 2 and saves 5. Values outside 1 to 6 change nothing, so
	/// the counter keeps its earlier value.
	/// </summary>
	private void ChooseSceneSettings(int index){
		switch(index) {
			case 1:
				SceneIndexSaver.sceneIndex ++;
				GameManager.Instance.ObstacleCountScene18 = 10;
				background[0].SetActive(true);
				background[0].GetComponent<BackgroundSoundsChooser>().PlaySound();
				break;
			case 2:
				SceneIndexSaver.sceneIndex ++;
				GameManager.Instance.ObstacleCountScene18 = 18;
				background[1].SetActive(true);
				background[1].GetComponent<BackgroundSoundsChooser>().PlaySound();
				break;

			case 3:
				SceneIndexSaver.sceneIndex ++;
				GameManager.Instance.ObstacleCountScene18 = 11;
				background[2].SetActive(true);
				background[2].GetComponent<BackgroundSoundsChooser>().PlaySound();
				break;
			case 4:
				SceneIndexSaver.sceneIndex ++;
				GameManager.Instance.ObstacleCountScene18 = 2;
				background[3].SetActive(true);
				background[3].GetComponent<BackgroundSoundsChooser>().PlaySound();
				break;
			case 5:
				SceneIndexSaver.sceneIndex ++;
				GameManager.Instance.ObstacleCountScene18 = 27;
				background[4].SetActive(true);
				background[4].GetComponent<BackgroundSoundsChooser>().PlaySound();
				break;
			case 6:
				SceneIndexSaver.sceneIndex ++;
				GameManager.Instance.ObstacleCountScene18 = 22;
				background[5].SetActive(true);
				background[5].GetComponent<BackgroundSoundsChooser>().PlaySound();
				break;

		}
	}
}
