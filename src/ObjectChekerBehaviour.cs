/*
 * Drives spawn points through 2D trigger contacts. In spawner mode, Start activates every animal
 * in animalsForSpawn and splits them into goodAnimals, whose tags appear in
 * goodAnimalExemple.GoodAnimalsList, and badAnimals for the rest. After that, each spawn point
 * entering the trigger may get a clone. Destroyer mode removes the first child of each spawn point
 * that enters. MiniGame4 moves caught animals from goodAnimals to badAnimals, and spawning stops
 * once goodAnimals is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class ObjectChekerBehaviour : MonoBehaviour
{
    [Tooltip("States for ObjectCheker component")]
    public Status CheckerState = Status.spawner;

    [Tooltip("For good animal generation in panel")]
    public GoodAnimalsGenerator goodAnimalExemple;

    [Range(0, 1)]
    public float spawnChance;

    [Range(0, 1)]
    public float goodSpawnChance;

    public List<GameObject> animalsForSpawn;

    public List<GameObject> goodAnimals;

    public List<GameObject> badAnimals;

    public List<Transform> spawnPoints;

    public enum Status
    {
        destroyer,
        spawner
    }

    // Use this for initialization
    void Start()
    {
        // Both lists are rebuilt at Start, so any values set in the inspector are discarded.
        goodAnimals = new List<GameObject>();
        badAnimals = new List<GameObject>();
        if (CheckerState == Status.spawner)
        {
            foreach (var animal in animalsForSpawn)
            {
                animal.SetActive(true);
            }

            AnimalDistribution();
        }
    }

    /// <summary>
    /// For each wanted tag, the first matching animal is moved to goodAnimals; the break keeps
    /// index j valid after RemoveAt. A tag with no match adds nothing. For example, animals tagged
    /// A, B, C with wanted list [B] give goodAnimals [B] and badAnimals [A, C].
    /// </summary>
    private void AnimalDistribution()
    {
        for (int i = 0; i < goodAnimalExemple.GoodAnimalsList.Count; i++)
        {
            for (int j = 0; j < animalsForSpawn.Count; j++)
            {
                if (animalsForSpawn[j].CompareTag(goodAnimalExemple.GoodAnimalsList[i]))
                {
                    goodAnimals.Add(animalsForSpawn[j]);
                    animalsForSpawn.RemoveAt(j);
                    break;
                }
            }
        }

        badAnimals.AddRange(animalsForSpawn);
        animalsForSpawn.Clear();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (CheckerState == Status.destroyer)
        {
            if (other.tag == "spawnPoint")
            {
                if (other.transform.childCount != 0)
                {
                    Destroy(other.transform.GetChild(0).gameObject);
                }
            }
        }

        if (CheckerState == Status.spawner)
        {
            // spawnChance is tested once per spawn point entering the trigger; goodSpawnChance
            // then picks between the good and bad lists.
            if (other.tag == "spawnPoint" && Random.value <= spawnChance && goodAnimals.Count != 0)
            {
                GameObject animal;
                if (Random.value <= goodSpawnChance)
                {
                    animal = goodAnimals[Random.Range(0, goodAnimals.Count)];
                }
                else
                {
                    animal = badAnimals[Random.Range(0, badAnimals.Count)];
                }

                // Only an empty spawn point gets a clone, though an animal is picked either way.
                if (other.transform.childCount < 1)
                {
                    var spawn = Instantiate(animal);
                    // Strips Unity's "(Clone)" suffix so the clone keeps the source object's name.
                    spawn.name = spawn.name.Replace("(Clone)", string.Empty);
                    spawn.GetComponent<AnimalScript>().enabled = true;
                    spawn.transform.parent = other.transform;
                    spawn.transform.localPosition = new Vector3(0, 0.5f, 0);
                }
            }
        }
    }
}
