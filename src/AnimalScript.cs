/*
 * Makes an object pop down and up on a timer. From one second after start, each tick lowers or
 * raises it one unit over half a second. Its collider is disabled while it is down and enabled
 * while it is up.
 */
using DG.Tweening;
using UnityEngine;

public class AnimalScript : MonoBehaviour
{
    private bool isHide;
    private BoxCollider2D animalCol;
    
    void Start()
    {    
        animalCol = gameObject.GetComponent<BoxCollider2D>();
        // The repeat interval is rolled once per object, between 2.5 and 4 seconds. Each animal
        // keeps its own rhythm. Because isHide starts false, the first tick hides the animal.
        InvokeRepeating("HideShowAnimal", 1f, Random.Range(2.5f, 4f));
        
    }

    private void HideShowAnimal()
    {
        if (isHide)
        {
            isHide = false;
            gameObject.transform.DOMoveY(gameObject.transform.position.y+1f, 0.5f);
            animalCol.enabled = true;
        }
        else if(isHide==false)
        {
            isHide = true;
            gameObject.transform.DOMoveY(gameObject.transform.position.y-1f, 0.5f);
            animalCol.enabled = false;
        }
    }
}
