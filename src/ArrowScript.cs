/*
 * Plays a sound sequence on enable and, while enabled, loads the walk minigame scene when an
 * EasyTouch touch starts on an object tagged arrow.
 */
using UnityEngine;
using OBTAVEL_Prototype;

public class ArrowScript : MonoBehaviour
{
  private void OnEnable()
    {
        AudioController.PlaySound(new string[]{ "pbr-25", "||0.2", "pbn-" + Random.Range(23, 26).ToString() });
        EasyTouch.On_TouchStart += Tap;
    }

    private void OnDisable()
    {
        // Unsubscribing here stops a disabled arrow from reacting to touches.
        EasyTouch.On_TouchStart -= Tap;
    }

    private void Tap(Gesture gesture)
    {
        if (gesture.pickedObject == null)
        {
            return;
        }

        if (gesture.pickedObject.CompareTag("arrow"))
        {
            SceneLoader.Instance.SwitchToScene(Scenes.Scene18minigame12walk); 
        }
    }
}
