using UnityEngine;
using System.Collections;
using DG.Tweening;
using Random = UnityEngine.Random;

public partial class Brick {
	/// <summary>
	/// Each tap puffs dust; the first shows the crack, the tapToDie-th breaks the brick.
	/// </summary>
	public override void Tap(){
		if (isDestroyed){
			return;
		}
		tapCount++;
		cloud.Play();
		AudioController.PlaySound("stone" + Random.Range(1,4));
		if (tapCount < tapToDie){
			hit.enabled = true;
			return;
		}
		isDestroyed = true;
		hit.enabled = false;
		cloud2.Play();
		StartCoroutine(Break());
	}

	/// <summary>
	/// Plays the break clip while the parts fall, then DestroyBrick lowers the counter.
	/// </summary>
	IEnumerator Break(){
		Animator animator = GetComponent<Animator>();
		animator.SetTrigger("destroy");
		// The trigger takes effect on the animator's next update.
		yield return null;
		float length = LenthAnimation(animator);
		for (int i = 0; i < brickParts.Length; i++){
			brickParts[i].DOMoveY(brickParts[i].position.y - 10, length).SetEase(Ease.InQuad);
		}
		yield return new WaitForSeconds(length);
		DestroyBrick();
	}
}
