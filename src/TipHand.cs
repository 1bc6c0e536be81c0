/*
 * Shows or hides a hint hand held in the first child and fires triggers on that child's animator.
 * SetTrigger with a positive delay hides the child after that many seconds.
 */
using UnityEngine;

public class TipHand : MonoBehaviour
{
    private Animator animator;
    private void Awake()
    {
        animator = transform.GetChild(0).GetComponent<Animator>();
    }

    public void TurnOn()
    {
        transform.GetChild(0).gameObject.SetActive(true);
    }

    public void TurnOff()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }

    public void SetTrigger(string name, float offDelay = 0)
    {
        animator.SetTrigger(name);
        if (offDelay > 0)
            Invoke("TurnOff", offDelay);
    }
}
