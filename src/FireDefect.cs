/*
 * Lightning strike that leaves a fire on a hit point. Start moves the effects onto HitPoint,
 * flashes the camera bloom, plays one of two lightning sounds and starts the fire. Each FixInjury
 * tap lowers the emission rate by one step. If no tap comes within 1.5 seconds, FireRecovery
 * regrows the fire one step every 2.5 seconds. Near zero, DestroyInjury runs after a second,
 * returns the hit point to the spawner and lowers its injury count, or advances the tutorial.
 */
using UnityEngine;
using DG.Tweening;
using UnityStandardAssets.ImageEffects;

public class FireDefect : Defect {

    public ParticleSystem fire;
    public ParticleSystem thunderbolt;
    public ParticleSystem foam;
    public int tapsForDie;
    float tapStep;
    float startEmission;
    
    BloomOptimized flash;

    protected override void Start () {

        Reposition();
       
        thunderbolt.Play();

        AudioController.PlaySound("Lightning" + UnityEngine.Random.Range(1,3), 0.5f);

        ThunderBoltPunch();

        StartInjury();

    }

    protected override void StartInjury()
    {
        flash = Camera.main.GetComponent<BloomOptimized>();
        fire.Play();
        startEmission = fire.emission.rate.constantMax;
        // Example: a start rate of 20 with tapsForDie 4 gives a step of 5, so four taps take the
        // rate through 15, 10 and 5 to 0.
        tapStep = fire.emission.rate.constantMax / tapsForDie;
    }

    public override void FixInjury()
    {
        // The "rec" id is shared by every FireDefect, so a tap here also cancels pending recovery
        // of any other fire.
        DOTween.Kill("rec");

        var em = fire.emission;
        var rate = em.rate;

        rate.constantMax -= tapStep;
        em.rate = rate;
        DOVirtual.DelayedCall(1.5f, FireRecovery).SetId("rec");
        // Within half a step of zero counts as zero, since a step that does not divide evenly
        // leaves a float remainder.
        if (Mathf.Abs(rate.constantMax) < tapStep / 2)
        {
            DOVirtual.DelayedCall(1f, DestroyInjury);
            // The recovery call scheduled just above is cancelled, so a finished fire does not
            // regrow during its one second before removal.
            DOTween.Kill("rec");
        }
    }

    protected override void DestroyInjury()
    {
        AudioController.PlaySound("PUZZLE_Success");
        DefectSpawner dfs = GameObject.FindWithTag("scripts").GetComponent<DefectSpawner>();
        dfs.badhitPonts.Remove(transform.parent);
        dfs.hitPoints.Add(transform.parent);
        if(!dfs.Tutorial) dfs.healthController.InjuryCount--;

        if (dfs.Tutorial) {
            TutorialScene9.Instance.Stage5 ();
        }
        Destroy(this.gameObject);
    }

    protected override void Reposition()
    {
        thunderbolt.transform.position = HitPoint.position;
        fire.transform.position = HitPoint.position;
    }

    public void ThunderBoltPunch()
    {
        // The bloom rises from 0 to a random strength in 0.1 seconds, flashes again to a lower
        // random value, then returns to 0.
        float thunderStrength = UnityEngine.Random.Range(1f, 1.5f);
        DOVirtual.Float(0, thunderStrength, .1f, SetBloomIntens).OnComplete(() => {
            DOVirtual.Float(0, UnityEngine.Random.Range(thunderStrength, 0f), .05f, SetBloomIntens).OnComplete(() => {
                SetBloomIntens(0);
            });
        });
        DOVirtual.Float(0, thunderStrength, .1f, SetBloomIntens);
    }

    void SetBloomIntens(float value)
    {
        flash.intensity = value;
    }

    void FireRecovery()
    {
        var em = fire.emission;
        var rate = em.rate;

        rate.constantMax += tapStep;
        em.rate = rate;

		// Regrows one step every 2.5 seconds until back to the starting rate (within half a step).
		if (rate.constantMax < startEmission - tapStep / 2) 
		{
			DOVirtual.DelayedCall(2.5f, FireRecovery).SetId("rec");
		}
    }
}
