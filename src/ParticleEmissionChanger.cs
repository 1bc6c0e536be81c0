/*
 * Scales a ParticleSystem's emission rate: Awake caches the module and curve, and SetEmissionRate
 * writes value times multiplier.
 */
using UnityEngine;
public class ParticleEmissionChanger : MonoBehaviour
{
    ParticleSystem.EmissionModule emission;
    ParticleSystem.MinMaxCurve rate;
    public float multiplier = 1;
	// Use this for initialization
	void Awake () 
    {
        emission = GetComponent<ParticleSystem>().emission;
        rate = emission.rate;
	}
	public void SetEmissionRate(float value)
	{
        // Example: value 5 with multiplier 2 gives 10.
        rate.constant = value * multiplier;
        emission.rate = rate;
	}
}
