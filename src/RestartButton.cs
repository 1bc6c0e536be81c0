/*
 * When its button is clicked, reloads the current scene in single mode with the default transition
 * through the SceneLoader singleton.
 */
using OBTAVEL_Prototype;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[RequireComponent(typeof(Button))]
public class RestartButton : ButtonClickHandler
{
    protected override void OnButtonClick()     //Эта функция будет подписана на клик по кнопке.
    {
        SceneLoader.Instance.SwitchToScene(SceneLoader.Instance.GetCurrentScene()
            , SceneLoader.TransitionMethod.Default, -1, UnityEngine.SceneManagement.LoadSceneMode.Single);
    }
    
}
