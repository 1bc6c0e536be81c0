/*
 * Opens with jungle ambience. After 4 s the camera zooms to size 5 and centres over 3 s while a
 * voice line plays. One second later the three characters walk right for the line's length, and
 * Scene2 loads when romeo finishes.
 */
using UnityEngine;
using EasyMobile;
using DG.Tweening;
using UnityEngine.SceneManagement;
using OBTAVEL_Prototype;

public class Scene1Controller : MonoBehaviour 
{

	public Animator barniAnim;
	public Animator biankaAnim;
	public Animator romeoAnim;

	public Transform barni;
	public Transform bianka;
	public Transform romeo;

	void Start () {
	
		AudioController.PlaySound ("jungleSound", 0.25f);

		Scene1Action ();
	}

	void Scene1Action () 
	{
		// The trailing true makes both delays ignore Time.timeScale.
		DOVirtual.DelayedCall (4, delegate {

			DOTween.To (() => Camera.main.orthographicSize, x => Camera.main.orthographicSize = x, 5, 3);

			Camera.main.transform.DOMove (new Vector3 (0, 0, -10), 3);

			AudioController.PlaySound("prm-3");

			DOVirtual.DelayedCall (1, delegate {

				barniAnim.SetTrigger ("walk");
				biankaAnim.SetTrigger ("walk");
				romeoAnim.SetTrigger ("walk");

				float FlyTime = AudioController.GetSoundsLength ("prm-3");

				barniAnim.transform.DOMoveX (8, FlyTime).SetEase (Ease.Linear);
				biankaAnim.transform.DOMoveX (10, FlyTime).SetEase (Ease.Linear);
				// Only romeo's tween triggers the scene switch; the others end at the same moment
				// because they share FlyTime.
				romeoAnim.transform.DOMoveX (9, FlyTime).SetEase (Ease.Linear).OnComplete (() => SceneLoader.Instance.SwitchToScene (Scenes.Scene2));

			}, true);

		}, true);
	}
}
