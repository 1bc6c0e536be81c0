/*
 * Spawns animalsCount distinct animal prefabs as children of this object. Each one sits at the
 * local origin at 0.8 scale. Each spawned prefab's tag is recorded in GoodAnimalsList, which is
 * filled in Start.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class GoodAnimalsGenerator : MonoBehaviour
{
    public List<GameObject> animalsList;
    public int animalsCount;
    public List<string> exGoodAnimals = new List<string>(new string[] {string.Empty});

    private float offsetStep;

    private List<string> goodAnimalsList;

    public List<string> GoodAnimalsList
    {
        get { return goodAnimalsList; }
        set { goodAnimalsList = value; }
    }

    void Start()
    {
        goodAnimalsList = new List<string>();
        GenerateAnimals();
    }

    private void GenerateAnimals()
    {
        for (int i = 0; i < animalsCount; i++)
        {
            int index = Random.Range(0, animalsList.Count);
            GameObject res = animalsList[index];
            GameObject go = Object.Instantiate(res);
            // Unity appends "(Clone)" to instantiated names. Stripping it keeps the prefab's plain
            // name.
            go.name = go.name.Replace("(Clone)", string.Empty);
            go.transform.parent = gameObject.transform;
            go.transform.localPosition = new Vector3(0, 0, 0);
            go.transform.localScale=new Vector3(0.8f,0.8f,1);
            // The tag is read from the prefab entry, not the instance.
            goodAnimalsList.Add(animalsList[index].tag);
            
            // Removing the chosen prefab prevents picking it twice. For example, with 5 prefabs
            // and animalsCount 3, three different animals spawn and 2 remain in the list.
            animalsList.RemoveAt(index);
        }
    }


}
