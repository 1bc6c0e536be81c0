/*
 * Runs four endless map animations as coroutines started together in Start. Clouds drift sideways
 * and reverse direction every 20 s because AnimateClouds restarts itself with the direction
 * negated. Waves follow paths to a shared end point, and ripples and waterfalls jitter sideways.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using EasyMobile;

public class MapAnimationManager : MonoBehaviour {

	public Transform[]  clouds;
	public Transform[]  waves;
	public Transform[]  wavesWaypoints;
	public Transform[] ripples;
	public Transform[] waterfalls;

	void Start () {

		StartCoroutine (AnimateClouds (1));
		StartCoroutine (AnimateWaves ());
		StartCoroutine(AnimateWaterfalls());
		StartCoroutine(AnimateRipples());
	}

	IEnumerator AnimateClouds(int direction = 1) {
		var period = 20;
		int moveCoeff = 0;
		for (int i = 0; i < clouds.Length; i++) {
			// Integer Random.Range excludes its upper bound, so even-indexed clouds move right by
			// 1 or 2 and odd ones left by 2 or 3. A direction of -1 swaps these.
			if (i%2 == 0)
			{
				moveCoeff = Random.Range(1,3);
			} 
			else 
			{
				moveCoeff = Random.Range(-3,-1);
			}
			moveCoeff = moveCoeff * direction; 
			clouds[i].DOLocalMoveX(clouds[i].localPosition.x + moveCoeff, period).SetEase(Ease.OutSine);
		}
		yield return new WaitForSeconds(period);
		StartCoroutine(AnimateClouds(-direction));
	}

	IEnumerator AnimateWaves() {
		var iter = 0;
		while (true) {
			// The wave at the current waypoint's index travels from that waypoint to waypoint 5
			// over 10 s, and a new one starts every 7 s, so waves overlap. wavesWaypoints needs at
			// least six entries, and waves needs at least as many entries as wavesWaypoints.
			iter = iter < wavesWaypoints.Length ? iter : 0;
			var pathWave = new[] { new Vector2(wavesWaypoints[iter].position.x, wavesWaypoints[iter].position.y),
							   new Vector2(wavesWaypoints[5].transform.position.x, wavesWaypoints[5].transform.position.y) 
							 };
			waves[iter].DOPath(pathWave, 10, PathType.Linear);
				yield return new WaitForSeconds(7f);
			iter++;
		}
	}
		
	IEnumerator AnimateRipples() {
		var deltaPosX = 0.03f; //расстояние, на которое ripples сдвигаются за раз
		var period = 0.1f;  //интервал времени в s, за который ripples сдвигаются на 
		while (true) {
			// ripples
			for (int i = 0; i < ripples.Length; i++) {
				ripples[i].position = new Vector2(ripples[i].position.x + deltaPosX, ripples[i].position.y);
			}
			// Flipping the sign each tick makes each ripple swing between its start x and x + 0.03
			// instead of drifting away.
			deltaPosX *= -1;

			yield return new WaitForSeconds(period);
		}
	}
	IEnumerator AnimateWaterfalls() {
		var deltaPosX = 0.04f; //расстояние, на которое waterfalls сдвигаются за раз
		var period = 0.15f;  //интервал времени в s, за который waterfalls сдвигаются на 
		while (true) {
			// waterfalls
			for (int i = 0; i < waterfalls.Length; i++) {
				waterfalls[i].position = new Vector2(waterfalls[i].position.x + deltaPosX, waterfalls[i].position.y);
			}
			deltaPosX *= -1;

			yield return new WaitForSeconds(period);
		}
	}
}
