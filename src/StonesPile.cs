/*
 * A stone pile that needs two taps. The first tap fades the pile and plays dust. The second fades
 * four parts and plays the other particle systems, and one second later lowers the shared counter
 * and destroys the pile. Its collider is enabled once the counter reaches obstacleCountToOn.
 */
using UnityEngine;
using DG.Tweening;

public class StonesPile : ObstaclesInJungle {
	public GameObject[] parts;
	public ParticleSystem rocks1;
	public ParticleSystem[] rocks2;
	private int tapCount;
	public int obstacleCountToOn;
	private bool brickOn;
	protected override void Start(){
	}

	void Update(){
		if (GameManager.Instance.ObstacleCountScene18 == obstacleCountToOn && !brickOn){
			brickOn = true;
			gameObject.GetComponent<Collider2D>().enabled = true;
		}
	}

	public override void Tap(){
		if (tapCount == 0){
			rocks1.Play();
			gameObject.GetComponent<SpriteRenderer>().DOColor(new Color(1,1,1,0),0.2f);
			AudioController.PlaySound("stone" + Random.Range(1,4));
		}
		else if(tapCount == 1){
			AudioController.PlaySound("stone" + Random.Range(1,4));
			parts[0].GetComponent<SpriteRenderer>().DOColor(new Color(1,1,1,0),0.1f);
			parts[1].GetComponent<SpriteRenderer>().DOColor(new Color(1,1,1,0),0.1f);
			parts[2].GetComponent<SpriteRenderer>().DOColor(new Color(1,1,1,0),0.1f);
			parts[3].GetComponent<SpriteRenderer>().DOColor(new Color(1,1,1,0),0.1f);
			for(int i = 0; i < rocks2.Length; i++){
				rocks2[i].Play();
			}
			// Invoke by name calls the private Destroy below, not Object.Destroy. Taps after the
			// second only raise tapCount.
			Invoke("Destroy",1f);
		}
		tapCount++;
	}

	private void Destroy(){
		GameManager.Instance.ObstacleCountScene18--;
		Destroy(gameObject);
	}
}
