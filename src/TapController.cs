/*
 * Turns touches into dog movement toward a defect that matches the selected tool. In hard mode it
 * listens to TouchDown, which keeps firing while the finger is down; otherwise it listens to
 * TouchStart, once per touch. Lifting the finger resets the dog's animation.
 */
using UnityEngine;

public class TapController : MonoBehaviour 
{
    public ToolChooser toolChooser;
    public Transform dogTransform;
    public SpeedCalculator speedCalculator;
    public FlyingDogBehaviour dog;

    private void OnEnable()
    {
        if(GameManager.Instance.HardMode)
            EasyTouch.On_TouchDown += OnHold; //HardMode
        else
            EasyTouch.On_TouchStart += Tap; //EasyMode

        EasyTouch.On_TouchUp += OnUp;
    }

    private void OnDisable()
    {
        // The branch must match OnEnable, because removing a handler that was never added leaves
        // the subscribed one attached.
        if (GameManager.Instance.HardMode)
            EasyTouch.On_TouchDown -= OnHold;
        else
            EasyTouch.On_TouchStart -= Tap;

        EasyTouch.On_TouchUp -= OnUp;
    }

    private void OnUp(Gesture gesture)
    {
        dog.ResetDogAnim();
    }

    private void Tap(Gesture gesture)
    {
        if (gesture.pickedObject == null) return;
        Action(gesture); //Двигаем пса
    }

    private void OnHold(Gesture gesture)
    {
        if (gesture.pickedObject == null) return;
        Action(gesture); //Двигаем пса
    }

    private void Action(Gesture gesture)
    {
        // The target is 2 units left of and 1 above the picked object. The tag and the current
        // tool must pair up, and the tag string is passed on; any other pairing does nothing.
        if (gesture.pickedObject.CompareTag("hit") && toolChooser.currentTool == enTools.Hammer)
            dog.MooveTo(new Vector2(gesture.pickedObject.transform.position.x - 2, gesture.pickedObject.transform.position.y + 1), gesture, "hit");

        else if (gesture.pickedObject.CompareTag("fire") && toolChooser.currentTool == enTools.Extinguisher)
            dog.MooveTo(new Vector2(gesture.pickedObject.transform.position.x - 2, gesture.pickedObject.transform.position.y + 1), gesture, "fire");

        else if (gesture.pickedObject.CompareTag("mecanism") && toolChooser.currentTool == enTools.Wrench)
            dog.MooveTo(new Vector2(gesture.pickedObject.transform.position.x - 2, gesture.pickedObject.transform.position.y + 1), gesture, "mecanism");
    }
}
