/*
 * Plays storm music, and on DogFlyOut sends the dog to (-7, 4.9) over one second while tilting it
 * 30 degrees, then loads Scene10_1.
 */
using UnityEngine;
using EasyMobile;
using DG.Tweening;
using OBTAVEL_Prototype;

public class Scene10Controller : MonoBehaviour 
{

	public Transform dog;

	void Start () {

		AudioController.PlayMusic("backStormEffect");
	}

	public void DogFlyOut() 
	{
		AudioController.PlaySound("ropeBreak");

		dog.DOMove(new Vector2(-7f, 4.9f), 1f).OnComplete(LoadScene);
		dog.DORotate(new Vector3(0, 0 ,30), 0.5f, RotateMode.Fast);
	}
	public void LoadScene()
	{
		SceneLoader.Instance.SwitchToScene(Scenes.Scene10_1);
	}
}
