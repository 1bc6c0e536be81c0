/*
 * Drives a running character's Animator, footstep and hit sounds, and movement. Jump works only
 * while the "run" state plays, and it picks an obstacle jump or a plain jump by casting a ray to
 * the right. A trigger contact with an Obstacle while running plays the crash, sets stopped and
 * raises OnActorStopped. Crash detection therefore needs a caller to set stopped to false first.
 * ActorStandUp stops running and raises OnActorStandUp one second later.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class Scene8Actor : MonoBehaviour
{
    public delegate void ActorStoppedHandler();
    public delegate void ActorStandUpHandler();
    public event ActorStoppedHandler OnActorStopped;
    public event ActorStandUpHandler OnActorStandUp;

    public float jumpAllowDistanceMin;
    public float jumpAllowDistanceMax;
    public Transform doorWaypoint;
    [HideInInspector]
    public bool stopped = true;

    private Animator animator;

    private void Start()
    {
        animator = GetComponent<Animator>();
        stopped = true;
    }

    public void Jump()
    {
        
        int jumpIndex = -1;
        // Calls made in any state other than run do nothing.
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("run"))
        {
            Debug.DrawLine(transform.position + Vector3.up * 2,
                new Vector3(transform.position.x + jumpAllowDistanceMin, transform.position.y + 2), Color.blue, 40);

            // The ray starts two units above the actor. Only an Obstacle hit strictly between the
            // min and max distances selects an obstacle jump.
            var hit = Physics2D.Raycast(transform.position + Vector3.up * 2, Vector2.right);
            if (hit.collider != null && hit.collider.tag == "Obstacle" &&
                hit.distance > jumpAllowDistanceMin &&
                hit.distance < jumpAllowDistanceMax)
            {
                // The integer Range excludes its max, so obstacle jumps use index 3 or 4. Plain
                // jumps use 0 to 2, with sound jump1 or jump2.
                jumpIndex = Random.Range(3, 5);
                animator.SetInteger("jumpIndex", jumpIndex);
                animator.SetTrigger("jump");
            }
            else
            {
                jumpIndex = Random.Range(0, 3);
                animator.SetInteger("jumpIndex", jumpIndex);
                animator.SetTrigger("jump");
                AudioController.PlaySound("jump" + Random.Range(1, 3));
                
            }
        }
    }

    public void Run(bool value)
    {
        
        animator.SetBool("run", value);

    }

    public void PlayFootStep()
    {
        // This picks metal_step1 to metal_step4 at half volume.
        AudioController.PlaySound("metal_step" + Random.Range(1, 5), 0.5F);
    }

    public void BoxHit()
    {
        AudioController.PlaySound("hit" + Random.Range(1,3), 0.5F);
    }

    public void SetTrigger(string name)
    {
        animator.SetTrigger(name);
    }

    public IEnumerator GoToTheDoor()
    {
        yield return new WaitForSeconds(1f); 
        Run(true);
        // The move takes 1.5 seconds at constant speed, and running switches off when it
        // completes.
        transform.DOMove(doorWaypoint.position, 1.5f).SetEase(Ease.Linear).OnComplete(()=> Run(false));
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Obstacle") && !stopped)
        {

            if (animator.GetCurrentAnimatorStateInfo(0).IsName("run"))
            {
                // This is set before the crash so that later contacts are ignored until stopped is
                // cleared.
                stopped = true;
                animator.SetTrigger("crash");
                OnActorStopped();
            }
        }

    }

    private void ActorStandUp()
    {
        StartCoroutine(ActorStandUpCoroutine());
    }
    private IEnumerator ActorStandUpCoroutine()
    {
        animator.SetBool("run", false);
        yield return new WaitForSeconds(1f);
        OnActorStandUp();
    }

}
