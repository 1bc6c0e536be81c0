/*
 * Spawns plane defects in waves and ends the minigame once they are cleared. StartSpawnDefects
 * schedules a first wave after 2 seconds and polls Finish every 5 seconds. Update then counts down
 * a random timer and, once the tutorial is over, spends one of spawnCount waves each time it runs
 * out. SpawnDefect moves the chosen point from hitPoints to badhitPonts, and
 * FireDefect.DestroyInjury moves it back.
 */
using UnityEngine;
using System.Collections.Generic;
using OBTAVEL_Prototype;
using DG.Tweening;

public class DefectSpawner : MonoBehaviour 
{

    public HealthController healthController;
    [Header("Deffect Settings")]
    public List<GameObject> defects;
    public ScrewDefect landingGearDefect;
    public ScrewDefect screwDefect;
    public List<Transform> hitPoints;
    public List<Transform> badhitPonts;
    public PlaneMinigame9 planeMinigame9;
    [Header("Spawn Timer Settings")]
    [Range(10f, 30f)]
    public float minTimer;
    [Range(30f, 50f)]
    public float maxTimer;
    float actualTime;

    public int spawnCount;
    public int injuryPerSpawnMin;
    public int injuryPerSpawnMax;

    bool tutorial = true;
    /// <summary>
    /// Outside hard mode one timed wave follows the first, since the first wave does not use up
    /// spawnCount.
    /// </summary>
    void Start ()
	{
		if(!GameManager.Instance.HardMode) {
			spawnCount = 1;
		}
    }

    public void StartSpawnDefects()
    {
        actualTime = Random.Range(minTimer, maxTimer);
        DOVirtual.DelayedCall(2, delegate {
            // The int overload of Random.Range excludes its upper bound, so a wave holds from
            // injuryPerSpawnMin to injuryPerSpawnMax minus one spawns.
            InjurySpawnChooser(UnityEngine.Random.Range(injuryPerSpawnMin, injuryPerSpawnMax));
        });
        InvokeRepeating("Finish", 5, 5);
    }

    // Update is called once per frame
    void Update ()
	{
		// During the tutorial the timer stays at zero or below, so a wave starts on the first
		// frame after Tutorial turns false.
		if (actualTime > 0 && spawnCount != 0)
		{
			actualTime -= Time.deltaTime;
		} 
		else if (spawnCount != 0 && !tutorial)
		{
            spawnCount--;
            actualTime = Random.Range(minTimer, maxTimer);
            InjurySpawnChooser(UnityEngine.Random.Range(injuryPerSpawnMin, injuryPerSpawnMax));
        }
	}

	private void SpawnDefect(Transform hitPoint, List<GameObject> defect, int index)
    {
        planeMinigame9.HitAnim();
		badhitPonts.Add (hitPoint);
		hitPoints.Remove (hitPoint);
		if(!tutorial) healthController.InjuryCount++;
        GameObject defectObj = Instantiate(defects[index]);
		defectObj.transform.parent = hitPoint;
        defectObj.transform.position = hitPoint.position;
		// HitPoint is set in the same call as Instantiate, so it is already there when the
		// defect's Start repositions onto it.
		defectObj.GetComponent<Defect> ().HitPoint = hitPoint;
	}

    public void SpawnRock()
    {
        if (hitPoints.Count != 0) SpawnDefect(hitPoints.GetRandomElement(), defects, 1);
    }

    public void SpawnLightning()
    {
        if (hitPoints.Count != 0) SpawnDefect(hitPoints.GetRandomElement(), defects, 0);
    }

    public void SpawnScrew()
    {
        screwDefect.StartAction();
    }

    public void LandingGear()
    {
        landingGearDefect.StartAction();
    }

    void InjurySpawnChooser(int injuryCount)
    {
        float timer;
        if (hitPoints.Count != 0)
        {
            for (int i = 0; i < injuryCount; i++)
            {
                timer = UnityEngine.Random.Range(0.5f, 2.5f);
                DOVirtual.DelayedCall(timer, delegate {

                    // Each callback re-checks hitPoints because earlier callbacks may have used up
                    // the free points; about 80% of spawns take a hit point with prefab 0 or 1,
                    // and the rest split evenly between the screw and landing-gear actions.
                    if (UnityEngine.Random.value > 0.2)
                    {
                        if (hitPoints.Count != 0) SpawnDefect(hitPoints.GetRandomElement(), defects, UnityEngine.Random.Range(0, 2));
                    }
                    else
                    {
                        if (UnityEngine.Random.value > 0.5f)
                        {
                            screwDefect.StartAction();
                        }
                        else
                        {
                            landingGearDefect.StartAction();
                        }
                    }

                }).SetId("spawn");
            }
        }
    }

    void Finish()
    {
        // A spawn that is scheduled but has not yet fired still counts as a "spawn" tween, so it
        // keeps the scene open.
        if (spawnCount == 0 && healthController.InjuryCount == 0 && !tutorial && !DOTween.IsTweening("spawn"))
        {
            CancelInvoke("Finish");
            AudioController.DoNotReleaseMusic();
            AudioController.Release();
            AudioController.PlaySound("prm-62");
            DOVirtual.DelayedCall(AudioController.GetSoundsLength("prm-62"), delegate {
                GameManager.Instance.SaveGameProgress(5);
                AudioController.Release();
                SceneLoader.Instance.SwitchToScene(Scenes.Scene10);
            });
        }
    }

    public bool Tutorial
    {
        get
        {
            return tutorial;
        }

        set
        {
            tutorial = value;
        }
    }
}
