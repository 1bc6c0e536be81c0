/*
 * A brick obstacle whose 2D collider is switched on once the shared counter
 * GameManager.Instance.ObstacleCountScene18 reaches obstacleCountToOn. DestroyBrick lowers that
 * counter by one, stops the Animator and stops this component's updates.
 */
using UnityEngine;

public partial class Brick : ObstaclesInJungle {
	public ParticleSystem cloud, cloud2;
	public SpriteRenderer hit;
	private int tapToDie = 2;
	private int tapCount;
	public Transform[] brickParts;
	public int obstacleCountToOn;
	private bool brickOn;
	private bool isDestroyed;
	private int collideWith;
	protected override void Start(){
	}

	void Update(){
		// brickOn makes this happen only once, on the first frame the counter equals
		// obstacleCountToOn.
		if (GameManager.Instance.ObstacleCountScene18 == obstacleCountToOn && !brickOn){
			brickOn = true;
			gameObject.GetComponent<Collider2D>().enabled = true;
		}
	}

	private void DestroyBrick(){
		GameManager.Instance.ObstacleCountScene18--;
		GetComponent<Animator>().enabled = false;
		enabled = false;
	}

	/// <summary>
	/// Returns the length of the first clip playing on layer 0; if no clip is playing, indexing the
	/// empty array throws.
	/// </summary>
	private float LenthAnimation(Animator animator){
		AnimatorClipInfo[] information = animator.GetCurrentAnimatorClipInfo(0);
		AnimationClip currentClip = information[0].clip;
		return currentClip.length;
	}
}
