/*
 * Abstract base for a plane defect bound to a hit point; subclasses implement start, repair,
 * removal and repositioning, and the spawner sets HitPoint right after instantiating one.
 */
using UnityEngine;
using DG.Tweening;

public abstract class Defect : MonoBehaviour {
    
    private Transform hitPoint;
    
    // Use this for initialization
    protected abstract void Start ();
    
    protected abstract void StartInjury ();
    public abstract void FixInjury ();
    protected abstract void DestroyInjury();
    protected abstract void Reposition();

    public Transform HitPoint
    {
        get
        {
            return hitPoint;
        }

        set
        {
            hitPoint = value;
        }
    }
}
