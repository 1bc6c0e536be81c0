/*
 * Runs the lighthouse-drop minigame: Start activates a random set of distinct landing points, and
 * EndGame, called by landing points and by the plane after its last allowed drop, chooses between
 * a win and, in hard mode only, a loss. A win saves progress and moves to the map scene, while a
 * loss reloads this minigame. Each outcome plays a voice line and switches scene 0.5 seconds after
 * the value PlaySound returns.
 */
using System.Collections.Generic;
using OBTAVEL_Prototype;
using UnityEngine;
using Spine.Unity;
using DG.Tweening;

public class MiniGame7 : MonoBehaviour
{
    public List<GameObject> landingPoints;
    public List<GameObject> uiLightHouses;
    public GameObject uiPanel;
    public int pointsToSpawn;
    public int lightHouseLimit;
    private List<GameObject> choosedPoints;
    private int lightHouseCounter;
    private bool minigameEnd;

    void Start()
    {
        AudioController.PlayMusic("jungleSound");
        AudioController.SetMusicVolume(0.25f);
        AudioController.PlaySound(new string[] {"prm-29","||0.5","prm-30"},0);
        if (!GameManager.Instance.HardMode)
        {
            uiPanel.SetActive(false);
        }
        // The list starts with one null entry, so a null element in landingPoints is never picked,
        // and pointsToSpawn must not exceed the distinct points available or the retry loop never
        // ends.
        choosedPoints = new List<GameObject>(new GameObject[1]);
        for (int i = 0; i < pointsToSpawn; i++)
        {
            GameObject randomPoint = Utils.GetRandomElement(landingPoints);

            if (!choosedPoints.Contains(randomPoint))
            {
                randomPoint.SetActive(true);
                choosedPoints.Add(randomPoint);
            }
            else
            {
                // A duplicate pick does not count, so the same index is tried again.
                i--;
            }
        }
    }
    public void EndGame()
    {
        // One verdict per game.
        if (minigameEnd) return;
        if (pointsToSpawn <= 0)
        {
            minigameEnd = true;
            AudioController.DoNotReleaseMusic();
            AudioController.Release();
            float sound = AudioController.PlaySound("prm-38");
            Invoke("SwitchSceneGood",sound + 0.5f);
        }
        else if (lightHouseCounter == lightHouseLimit && GameManager.Instance.HardMode)
        {
            minigameEnd = true;
            AudioController.Release();
            float sound = AudioController.PlaySound("prm-37");            
            Invoke("SwitchSceneBad", sound + 0.5f);
        }
    }
    public void SwitchSceneBad()
    {
        SceneLoader.Instance.SwitchToScene(Scenes.Scene7minigame);
    }
    public void SwitchSceneGood()
    {
        GameManager.Instance.SaveGameProgress(3);
        SceneLoader.Instance.SwitchToScene(Scenes.Scene14map);
    }
    public int LightHouseCounter { get => lightHouseCounter; set { lightHouseCounter = value; } }
    public bool MinigameEnd { get => minigameEnd; set { minigameEnd = value; } }
}
