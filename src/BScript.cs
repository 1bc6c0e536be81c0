/*
 * Counts Press calls, and a right swipe after at least twenty presses sets Sound on the linked
 * CoolDownButton; any other swipe resets the count to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class BScript : MonoBehaviour {

    public CoolDownButton z;

    int counter;
    int target = 20;

    void OnEnable() {
        EasyTouch.On_Swipe += Swipe;
    }
    void OnDisable() {

        EasyTouch.On_Swipe -= Swipe;
    }

    void Swipe(Gesture gesture) {
        if (gesture.swipe == EasyTouch.SwipeDirection.Right && counter >= target) {
                z.Sound = true;
        } else {
            counter = 0;
        }
    }

    public void Press() {
        counter++;
    }
}
