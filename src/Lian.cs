/*
 * Cuts a liana point by point. The first point spawns a particle object, which is then moved to
 * each later point. Every point is destroyed in turn with a grass sound, 0.04 s apart. After the
 * last point, Rope is cleared, the matching "Grass" particle system is stopped and the shared
 * obstacle counter drops by one.
 */
using UnityEngine;
using System.Collections;

public class Lian : MonoBehaviour {

	public Transform[] particlePos;
	public GameObject particle;
	GameObject childObject;
	public Scene12Controller scene12;

	public void Destroy(){
		StartCoroutine(DestroyCour());	
	}

	IEnumerator DestroyCour(){
		for(int i = 0; i < particlePos.Length; i++){
			if (i == 0){
				childObject = Instantiate(particle);
				childObject.transform.localPosition = particlePos[i].position;
				childObject.name = childObject.name.Replace("(Clone)",gameObject.name);
				Destroy(particlePos[i].gameObject);
				// The integer Random.Range excludes its max, so the sounds are grass1 to grass3.
				AudioController.PlaySound("grass" + Random.Range(1,4));
				yield return new WaitForSeconds(0.04f);
			}
			else{
				childObject.transform.localPosition = particlePos[i].position;
				childObject.name = childObject.name.Replace("(Clone)",gameObject.name);
				Destroy(particlePos[i].gameObject);
				yield return new WaitForSeconds(0.04f);
				AudioController.PlaySound("grass" + Random.Range(1,4));
				// The finish only runs in the else branch, so a liana with a single point never
				// clears Rope or counts down.
				if (i == particlePos.Length - 1){
					scene12.Rope = false;
					print("Grass" + gameObject.name);
					GameObject.Find("Grass" + gameObject.name).GetComponent<ParticleSystem>().Stop();
					GameManager.Instance.ObstacleCountScene18--;
				}
			}
		}
	}
}
