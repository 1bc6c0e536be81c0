/*
 * Holds hooks for UI or animation events. LoadScene goes to the minigame, or to the map when
 * GoToMap is set. Shot plays the shutter sound, and ResetFalues clears the flag.
 */
using OBTAVEL_Prototype;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoad : MonoBehaviour
{

    public void LoadScene()
    {
        if (!GameManager.Instance.GoToMap)
        {
            SceneLoader.Instance.SwitchToScene(Scenes.Scene4minigame);
        }
        else
        {
            SceneLoader.Instance.SwitchToScene(Scenes.Scene14map);
            // Clearing the flag after use means the next LoadScene call goes to the minigame
            // again.
            GameManager.Instance.GoToMap = false;
        }
    }


    public void Shot()
    {
        AudioController.PlaySound("shot");
    }
    public void ResetFalues()
    {
        GameManager.Instance.GoToMap = false;
    }
}
