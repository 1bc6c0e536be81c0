/*
 * Keeps cross-scene game state in one component that other scripts reach through the static
 * Instance: the difficulty flag, the map and terminal flags, the open level list, and values kept
 * for individual minigames and scenes. SaveGameProgress stores completion in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    
    private bool hardMode;

    private bool goToMap;
    private bool terminal = true;
    public bool HardMode { get => hardMode; set => hardMode = value; }

    private float minigame9Progress;
    private List<int> openLevels = new List<int>();
    
    public float Minigame9Progress { get => minigame9Progress; set => minigame9Progress = value; }
    public List<int> OpenLevels { get => openLevels; set => openLevels = value; }
 
    void Awake()
    {
        // Each Awake overwrites Instance, so the component that wakes last becomes the shared one.
        Instance = this;
    }

    private int obstacleCountScene18;
    public int ObstacleCountScene18 { get => obstacleCountScene18; set => obstacleCountScene18 = value; }
    
    
    public bool GoToMap { get => goToMap; set => goToMap = value; }
    
    public bool Terminal { get => terminal; set => terminal = value; }
    
    /// <summary>
    /// Stores the index of the last completed scene under one fixed key, then keeps a count per
    /// scene under the index written as text. Completing scene 6 twice leaves key "6" at 2.
    /// </summary>
    public void SaveGameProgress(int compliteSceneIndex)
    {
        PlayerPrefs.SetInt("LevelComplite", compliteSceneIndex);

        if (PlayerPrefs.HasKey(compliteSceneIndex.ToString()))
            PlayerPrefs.SetInt(compliteSceneIndex.ToString(), PlayerPrefs.GetInt(compliteSceneIndex.ToString()) + 1);
        else
            PlayerPrefs.SetInt(compliteSceneIndex.ToString(), 1);
    }
}
