/*
 * A trigger that either clears or fills spawn points, depending on CheckerState, and queues a
 * sound sequence on Start. As a spawner, it places a random bad animal 0.5 units above an empty
 * spawn point it touches, with probability spawnChance. As a destroyer, it removes the first child
 * of any non-player object it touches that has children.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectChekerBehaviour2 : MonoBehaviour
{
	[Tooltip("For good animal generation in panel")] public GoodAnimalsGenerator goodAnimalExemple;

	[Range(0, 1)]
	public float spawnChance;
	[Range(0, 1)]
	public float goodSpawnChance;


	public List<GameObject> goodAnimals;
	public List<GameObject> badAnimals;
	public List<Transform> spawnPoints;
	public enum Status { destroyer, spawner }
	[Tooltip("States for ObjectCheker component")]
	public Status CheckerState = Status.spawner;
	void Start()
	{
        AudioController.PlaySound(new[] { "prm-64", "||0.2", "prm-65"}, 0);
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (CheckerState == Status.destroyer && other.tag != "Player" && other.transform.childCount != 0)
		{
			Destroy(other.transform.GetChild(0).gameObject);
		}

		// Random.value lies in [0, 1], so a spawnChance of 1 always passes.
		if (CheckerState == Status.spawner && other.tag == "spawnPoint" && Random.value <= spawnChance)
		{
			var obstacle = badAnimals[Random.Range(0, badAnimals.Count)];
			if (other.transform.childCount < 1)
			{
				GameObject obst = Instantiate(obstacle);
				// Removing Unity's "(Clone)" suffix keeps the instance named like its prefab.
				obst.name = obst.name.Replace("(Clone)", string.Empty);
				obst.tag = "obstacle";
				obst.transform.parent = other.transform;
				obst.transform.localPosition = new Vector3(0, .5f, 0);
			}
		}
	}
}
