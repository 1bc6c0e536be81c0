/*
 * Exposes an array of scene buttons and keeps a private list of RectTransforms, with an empty
 * Start method.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EasyMobile;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using OBTAVEL_Prototype;

public class MapController : MonoBehaviour {
	public Button[] sceneButtons;
	List<RectTransform> newButtons = new List<RectTransform>(); 

	void Start () {
	
	}	
}
