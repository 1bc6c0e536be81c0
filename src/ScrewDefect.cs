/*
 * An electrical fault set off by a lightning strike and repaired by taps that thin its smoke.
 * StartAction runs once per injury, guarded by isInjured: it enables the component and collider,
 * raises the injury count, flashes the bloom, and StartInjury splits the smoke's emission rate
 * into tapsForDie steps. Each FixInjury call removes one step. When the rate nears zero, the
 * animation, smoke rate and flag are reset and the component disables itself, so StartAction can
 * fire again later.
 */
using DG.Tweening;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class ScrewDefect : Defect
{
    
    public HealthController healthController;
    public ParticleSystem smoke;
    public ParticleSystem thunderbolt;
    public DefectSpawner defectSpawner;

    public int tapsForDie;

    private BloomOptimized flash;
    private Animator injuredAnim;
    private float startEmissionRate;
    private float tapStep;
    private Collider2D defectCollider;
    private bool isInjured;

    protected override void Start() { }

    public void StartAction()
    {
        if (!isInjured)
        {
            // FixInjury does nothing unless the component is active and enabled, so taps are
            // ignored until this line runs.
            GetComponent<ScrewDefect>().enabled = true;
            healthController.InjuryCount++;
            isInjured = true;
            injuredAnim = GetComponent<Animator>();
            defectCollider = GetComponent<Collider2D>();
            defectCollider.enabled = true;
            Reposition();
            AudioController.PlaySound("Lightning" + Random.Range(1, 3).ToString());
            thunderbolt.Play();
            ThunderBoltPunch();
            // The original rate is kept so FixInjury can restore full smoke for the next strike.
            startEmissionRate = smoke.emission.rate.constantMax;
            StartInjury();
        }
    }

    protected override void StartInjury()
    {
        injuredAnim.SetTrigger("broke");
        flash = Camera.main.GetComponent<BloomOptimized>();
        smoke.Play();
        // tapsForDie must be nonzero. With a rate of 20 and tapsForDie 4, the step is 5 and four
        // taps bring the rate to 0.
        tapStep = smoke.emission.rate.constantMax / tapsForDie;
    }

    protected override void DestroyInjury()
    {
        AudioController.PlaySound("PUZZLE_Success");
        Destroy(gameObject);
    }

    protected override void Reposition()
    {
        thunderbolt.transform.position = transform.position;
    }

    public void ThunderBoltPunch()
    {
        float thunderStrength = Random.Range(1.0f, 1.5f);
        // Bloom rises from 0 to a strength between 1 and 1.5 over 0.1 s, then gives a 0.05 s pulse
        // up to a random level no higher than that, then is forced to 0.
        DOVirtual.Float(0.0f, thunderStrength, 0.1f, SetBloomIntens).OnComplete(() =>
        {
            DOVirtual.Float(0.0f, Random.Range(thunderStrength, 0.0f), 0.05f, SetBloomIntens).OnComplete(() => { SetBloomIntens(0.0f); });
        });
        DOVirtual.Float(0.0f, thunderStrength, 0.1f, SetBloomIntens);
    }
    private void SetBloomIntens(float value)
    {
        flash.intensity = value;
    }

    public override void FixInjury()
    {
        if (isActiveAndEnabled)
        {
            var smokeEmission = smoke.emission;
            var rate = smokeEmission.rate;
            rate.constantMax -= tapStep;
            smokeEmission.rate = rate;

            // The repair completes when the rate reaches zero, within half a step.
            if (Mathf.Abs(rate.constantMax) < tapStep / 2)
            {
                if(defectSpawner.Tutorial)
                    TutorialScene9.Instance.Stage7(); //Шаг 7 Проводка

                // Stage7 above sets Tutorial to false, so the tutorial's final repair also takes
                // this branch, balancing the increment made in StartAction.
                if (!defectSpawner.Tutorial)
                    healthController.InjuryCount--;

                print(healthController.InjuryCount);
                defectCollider.enabled = false;
                injuredAnim.SetTrigger("exit");
                smoke.Stop();
                // The float converts to a constant rate curve, restoring the smoke saved in
                // StartAction.
                smokeEmission.rate = startEmissionRate;
                isInjured = false;
                GetComponent<ScrewDefect>().enabled = false;
            }
        }

    }
}
