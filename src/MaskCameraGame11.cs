using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The eraser: while painting and the finger is down, a brush at the finger erases the cover
/// (dust). The current object's check colliders that the brush passes measure the share erased;
/// past percent_to_show the cover is gone and the next object of the stage starts.
/// </summary>
public class MaskCameraGame11 : MonoBehaviour
{
	[System.Serializable]
	public class ObjectColliders
	{
		public List<Collider2D> colliders = new List<Collider2D>();
	}

	[System.Serializable]
	public class StageColliders
	{
		public List<ObjectColliders> objects = new List<ObjectColliders>();
	}

	public static MaskCameraGame11 Instance { get; private set; }

	// Per stage, the check colliders of each covered object, in EraserMiniGame11's topObjects order.
	public List<StageColliders> coralColiders = new List<StageColliders>();
	// Particles that fly off where the brush erases, by the tool the cover needs.
	public List<ParticleSystem> knifeParticles = new List<ParticleSystem>();
	public List<ParticleSystem> maulParticles = new List<ParticleSystem>();

	public float percent_to_show;
	public int countColliderStart;
	public float time_start_paint;
	public bool painting;
	public GameObject dust;

	private float brushSize;
	private List<Collider2D> paintColliders = new List<Collider2D>();
	private List<Collider2D> checkColliders = new List<Collider2D>();
	private List<ParticleSystem> particles;

	void Awake ()
	{
		Instance = this;
	}

	// Null clears the colliders the brush paints on; any other collider is added to them.
	public void setColl (Collider2D coll)
	{
		if (coll == null)
			paintColliders.Clear ();
		else
			paintColliders.Add (coll);
	}

	public void SetScale (float scale)
	{
		brushSize = scale;
	}

	public void ChooseParticleList ()
	{
		particles = dust.tag == "knifeObstacle" ? knifeParticles : maulParticles;
	}

	// Takes the current object's check colliders, none of them erased yet.
	public void Init ()
	{
		EraserMiniGame11 game = EraserMiniGame11.Instance;
		checkColliders = new List<Collider2D> (coralColiders [game.sceneIndex].objects [game._flag].colliders);
	}

	public void Process ()
	{
		if (!painting || !Input.GetMouseButton (0))
			return;
		Vector2 point = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		if (!paintColliders.Exists (coll => coll.OverlapPoint (point)))
			return;
		// Each check collider under the brush, whatever its depth, is erased once: it leaves the list.
		Bounds brush = new Bounds (point, new Vector3 (brushSize, brushSize, Mathf.Infinity));
		for (int i = checkColliders.Count - 1; i >= 0; i--) {
			if (checkColliders [i].bounds.Intersects (brush)) {
				checkColliders.RemoveAt (i);
				foreach (ParticleSystem particle in particles) {
					particle.transform.position = point;
					particle.Play ();
				}
			}
		}
		if (1f - (float)checkColliders.Count / countColliderStart > percent_to_show)
			Clear ();
	}

	// The cover is gone; the stage's next object starts while there is one.
	void Clear ()
	{
		painting = false;
		dust.GetComponent<SpriteRenderer> ().enabled = false;
		EraserMiniGame11 game = EraserMiniGame11.Instance;
		if (game._flag + 1 < coralColiders [game.sceneIndex].objects.Count)
			game.RePaint ();
	}

	public void Release ()
	{
		painting = false;
		paintColliders.Clear ();
	}
}
