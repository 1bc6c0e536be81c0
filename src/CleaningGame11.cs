/*
 * Drives the tool-based cleaning input. Each frame, work proceeds only if the chosen tool matches
 * the obstacle tag that EraserMiniGame11 publishes. It then runs InputManager and its own Process,
 * which forwards painting to MaskCameraGame11 while b_end is false. The static Instance lets
 * EraserMiniGame11 reset the state through Init before each obstacle.
 */
using UnityEngine;
using System.Collections.Generic;

public class CleaningGame11 : BaseController {
	public static CleaningGame11 Instance;
	public List<Sprite> levelSprite = new List<Sprite>();
	public static int level;
	public SpriteRenderer backgraund;
	public GameObject process;
	public ToolsController toolsController;
	private bool finish;
	private bool animating;
	private float time;
	private Vector3 first_pos;
	private bool b_continue = true;
	private bool b_end = false;
	// Use this for initialization
	void Awake () {
		Instance = this;
		level = 0;
		
		Init();
	}
	void Start()
	{
		// Clears the mask camera at startup, so MaskCameraGame11.Instance must already be assigned
		// when Start runs.
		Release();
	}
	public override void Init () {
		animating = false;
		finish = false;
		b_end = false;
	}
	public override void Release() {
		MaskCameraGame11.Instance.Release();
	}

	
	void Update () {
		// Input is handled only when the tool matches the current obstacle's tag; with any other
		// tool, a press restarts the hint sound.
		if ((EraserMiniGame11.Instance.currentObstacle == "knifeObstacle" && toolsController.currentTool == tools.knife) || (EraserMiniGame11.Instance.currentObstacle == "maulObstacle" && toolsController.currentTool == tools.mault)) {
			InputManager.Instance.Process ();
			Process ();
		}
		else if (toolsController.currentTool != tools.none && Input.GetMouseButtonDown (0)){
			AudioController.StopSound("pbr-21");
			AudioController.PlaySound("pbr-21");
		}
	
	}

	public override void Process () {
		//events
		if (Input.GetMouseButtonDown (0)){
			time = Time.time;
			first_pos = Input.mousePosition;
			
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			
			RaycastHit hit;						
			
			// Uses a 3D physics ray of up to 500 units. A miss returns from Process, so the mask
			// camera is not processed on that frame either.
			if(!Physics.Raycast(ray,out hit,500f))
				return;				
			
			if(hit.collider.gameObject.tag=="animeb"){								
				Destroy(hit.collider.gameObject);
			}
			
		}
		// While the button is held, the pointer is sampled every 0.2 s. For example, after a press
		// at t = 1.0, the first check runs on the first frame after t = 1.2 and compares against
		// the position recorded at the press.
		if (Input.GetMouseButton (0) && !b_end &&  Time.time - time > 0.2f) {			
			CheckPos(first_pos,Input.mousePosition,0.5f);
			time = Time.time;
			first_pos = Input.mousePosition;
		}
		//finish
		if (Input.GetMouseButtonUp (0)) {
			StopAllCoroutines ();
		}
		if(!b_end)		
			MaskCameraGame11.Instance.Process ();
	}

	/// <summary>
	/// A move smaller than delta between two samples stops this object's coroutines and sets
	/// b_continue to false; a larger move sets it back to true. Distance is symmetric, so the
	/// argument order does not matter.
	/// </summary>
	void CheckPos(Vector3 newpos,Vector3 lastpos,float delta){
		if (Vector3.Distance (lastpos, newpos) < delta) {
			StopAllCoroutines ();
			b_continue = false;
		} else if (!b_continue) {		
			b_continue = true;
		}
	}
}
