/*
 * Holds lighthouse-side helpers: one fades the bloom effect's intensity from 1 to 0 over one
 * second and then disables the effect, another removes the last entry of the minigame's UI
 * lighthouse list.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using DG.Tweening;
using OBTAVEL_Prototype;

public class LighthouseScript : MonoBehaviour
{
    public ParticleSystem smoke;
    public MiniGame7 mg7;
    public PlaneMinigame7 plane;
    public BloomOptimized bloom;

    void SetBloomIntens (float value)
    {
        bloom.intensity = value;
    }

    void DestroyLighthouse()
    {
        DOVirtual.Float(1, 0, 1, SetBloomIntens).OnComplete(() => 
        {
            bloom.enabled = false;
        });
    }

    void RemoveListElement()
    {
        mg7.uiLightHouses.RemoveAt(mg7.uiLightHouses.Count - 1);
    }
}
