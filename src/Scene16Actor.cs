/*
 * Drives an animated actor's jumps, crash and swim speed, collects coins on trigger contact, and
 * raises events when it hits an obstacle or finishes a jump.
 */
using UnityEngine;
using DG.Tweening;

public class Scene16Actor : MonoBehaviour
{
    public delegate void ActorStoppedHandler();
    public event ActorStoppedHandler OnActorStopped;

    public delegate void ActorLandedHandler();
    public event ActorLandedHandler OnActorLanded;

    [HideInInspector]
    public bool stopped;

    Animator animator;
	// Use this for initialization
	void Start () 
    {
        animator = GetComponent<Animator>();
	}
	
    public void Jump()
    {
        // Jumps only while in the slipping state; otherwise the call does nothing.
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("slipping"))
        {
            AudioController.PlaySound("jump"+Random.Range(1, 3));
            // Picks upIndex 0, 1 or 2 because the int Range excludes its maximum; likewise the
            // sound is jump1 or jump2.
            int random = Random.Range(0, 3);
            animator.SetInteger("upIndex", random);
            animator.SetTrigger("jump");
        }
    }

    public void SetSwimSpeed(float speed)
    {
        animator.speed = speed;
        // Keeps the speed at 0.1 or more, so 0 becomes 0.1.
        if (animator.speed < 0.1f)
        {
            animator.speed = 0.1f;
        }
    }

    public void SplashUp()
    {
        animator.SetTrigger("splashUp");
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // The stopped flag lets a crash happen only once, while coins are still collected
        // afterwards.
        if (collision.CompareTag("Obstacle") && !stopped)
        {
            stopped = true;
            animator.SetTrigger("crash");
            transform.DOJump(transform.position + Vector3.up, 1, 1, 1f);
            OnActorStopped();
        }
        else if (collision.CompareTag("Coin"))
        {
            AudioController.PlaySound("pickupCoin");
            Destroy(collision.gameObject);
        }
    }

    void JumpEnd()
    {
        OnActorLanded();
    }
}
