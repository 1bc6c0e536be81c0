/*
 * Caches the Transform and Renderer in Awake for subclasses. Awake is virtual, so a subclass that
 * overrides it must call the base version to fill these.
 */
using UnityEngine;

public class SOmobileFX_Abstract : MonoBehaviour {

    private Transform _singleTransform;
    private Renderer _singleRenderer;

    public Transform singleTransform { get { return _singleTransform; } protected set { _singleTransform = value; } }
    public Renderer singleRenderer   { get { return _singleRenderer; } protected set { _singleRenderer = value; } }

    public virtual void Awake () {
        singleTransform = transform;
        singleRenderer  = GetComponent<Renderer>();
    }
}
