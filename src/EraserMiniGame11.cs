/*
 * Steps through the erasable obstacles of one cleaning scene. Start uses
 * SceneIndexSaver.sceneIndex to pick a background. gameStart then waits and points
 * MaskCameraGame11 at _topObject[sceneIndex].topObjects[_flag]. It also publishes that obstacle's
 * tag as currentObstacle for CleaningGame11 and starts painting. RePaint hides the current
 * obstacle's first child, advances _flag and runs gameStart again for the next obstacle.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class EraserMiniGame11 : MonoBehaviour
{
	public string currentObstacle;
	/// <summary>
	/// Holds one list of obstacles per scene: _topObject is indexed by sceneIndex, and each list by
	/// _flag.
	/// </summary>
	[System.Serializable]
	public class Data
	{
		public List<GameObject> topObjects = new List<GameObject>();
	}

	public static EraserMiniGame11 Instance { get; private set; }

	[SerializeField]
	private SpriteRenderer _lowerScene;

	[SerializeField]
	private List<Data> _topObject;
	public List<GameObject> background;

	public int _flag = 0;
	public int sceneIndex = 0;

	private bool _isPageFlipping;

	private bool _isPainting;

	private bool _isBookPlayingAnimation;
	public Material paintMaterial;
	private bool waite;
	private bool finishEraser;

	void Awake ()
	{
		Instance = this;

		_isPageFlipping = false;
		_isPainting = false;
	}

	void Start ()
	{		
		AudioController.PlaySound("pbr-20");
		ChooseSceneSettings(SceneIndexSaver.sceneIndex);
		waite = true;
		StartCoroutine(gameStart());
	}

	IEnumerator gameStart(){
		yield return new WaitForSeconds (2.5f);
		yield return null;
		MaskCameraGame11.Instance.percent_to_show = 0.25f;
		MaskCameraGame11.Instance.setColl (null);
		MaskCameraGame11.Instance.setColl (_topObject [sceneIndex].topObjects [_flag].GetComponent<Collider2D> ());
		currentObstacle = _topObject[sceneIndex].topObjects[_flag].tag;
		_topObject[sceneIndex].topObjects[_flag].transform.GetChild(0).gameObject.SetActive(true);
		// The brush scale grows with the obstacle's collider count; for example, 20 colliders give
		// 20 * 0.015 = 0.3.
		MaskCameraGame11.Instance.countColliderStart = MaskCameraGame11.Instance.coralColiders[sceneIndex].objects[_flag].colliders.Count;
		MaskCameraGame11.Instance.SetScale(MaskCameraGame11.Instance.countColliderStart * 0.015f);
		StartPainting ();
	}

	public void StartPainting ()
	{
		// Because of this guard, further calls do nothing until RePaint clears _isPainting.
		if (_isPainting)
			return;
		
		_isPainting = true;
		MaskCameraGame11.Instance.time_start_paint = Time.time;		
		MaskCameraGame11.Instance.painting = true;
		StartCoroutine ("WaitForCloseup");
		
		
	}

	/// <summary>
	/// Gives the obstacle the paint material and hands it to MaskCameraGame11, which picks its
	/// particles. Both controllers are then reset with Init.
	/// </summary>
	IEnumerator WaitForCloseup() {
		_topObject[sceneIndex].topObjects[_flag].GetComponent<SpriteRenderer>().material = paintMaterial;
		MaskCameraGame11.Instance.dust = _topObject[sceneIndex].topObjects[_flag];
		MaskCameraGame11.Instance.ChooseParticleList();
		CleaningGame11.Instance.Init();
		MaskCameraGame11.Instance.Init();
		yield return new WaitForSeconds (0.03f);
	}

	public void RePaint() {

		_isPageFlipping = false;
		_isPainting = false;
		MaskCameraGame11.Instance.painting = false;
		_topObject [sceneIndex].topObjects [_flag].transform.GetChild (0).gameObject.SetActive (false);
		// RePaint must not be called after the scene's last obstacle, since gameStart indexes
		// topObjects[_flag] directly.
		_flag++;
		StartCoroutine (gameStart ());		
	}

	private void ChooseSceneSettings(int index){
		// Maps the saved index 1 to 6 onto sceneIndex 0 to 5 and shows that background. Any other
		// value leaves sceneIndex unchanged and shows no background.
		switch (index) {
		case 1:
			sceneIndex = 0;
			background [0].SetActive (true);
			break;
		case 2:
			sceneIndex = 1;
			background [1].SetActive (true);
			break;
		case 3:
			sceneIndex = 2;
			background [2].SetActive (true);
			break;
		case 4:
			sceneIndex = 3;
			background [3].SetActive (true);
			break;
		case 5:
			sceneIndex = 4;
			background [4].SetActive(true);
			break;
		case 6:
			sceneIndex = 5;
			background [5].SetActive(true);
			break;
		}
	}
}
