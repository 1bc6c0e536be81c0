/*
 * Character controller for the rope minigame that turns physics contacts into events. A collision
 * with a platform-tagged collider raises the platform event, and entering a mushroom trigger
 * raises the mushroom event at most once per second. EndSceneTalk plays a clip, starts a walk, and
 * raises the end event partway through. Start caches the child animator, the rigidbody and the
 * starting position that Scene17minigame11 tweens back to.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Scene17Actor : MonoBehaviour
{
    public delegate void ActorLandedMushroom();
    public delegate void ActorLandedPlatform();
    public delegate void EndSceneHandler();
    public event ActorLandedMushroom OnActorLandedMushroom;
    public event ActorLandedPlatform OnActorLandedPlatform;
    public event EndSceneHandler OnEndScene;

    private Animator animator;
    private Rigidbody2D rb;
    private bool isColliding;

    [HideInInspector]
    public Vector3 startPosition;
      
    void Start()
    {
        animator = transform.GetChild(0).GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        startPosition = transform.position;

        isColliding = false;
    }

    public void SetKinematic(bool value)
    {
        rb.isKinematic = value;
    }

    public void FlyAnimation()
    {
        animator.SetTrigger("fly");
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "platform")
        {
            animator.SetTrigger("down");
            animator.SetBool("onPlatform", true);
            // Invoked without a null check, so a handler must be subscribed before a platform
            // collision, as Scene17minigame11 does in OnEnable.
            OnActorLandedPlatform();
        }
           
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("mushroom"))
        {
            // Further mushroom triggers within one second of the first are ignored, so one landing
            // raises a single event.
            if (isColliding) return;

            isColliding = true;
            StartCoroutine(ResetIsColliding(1f));                
            OnActorLandedMushroom();
        }
    }

    IEnumerator ResetIsColliding(float delay)
    {    
        yield return new WaitForSeconds(delay);
        isColliding = false;
    }


    public IEnumerator EndSceneTalk()
    {
        animator.SetTrigger("talk");
        AudioController.PlaySound("prm-76");
        yield return new WaitForSeconds(AudioController.GetSoundsLength("prm-76"));

       //Ходит
        animator.SetTrigger("walk");
        
        transform.GetChild(0).GetComponent<MeshRenderer>().sortingOrder = 1;

       // The tween runs to x = 15 over 8 seconds, but OnEndScene fires after 4, so the scene
       // switch happens about halfway along the walk.
       transform.DOMoveX(15, 8).SetEase(Ease.Linear);

       yield return new WaitForSeconds(4);
       OnEndScene();
    }

}
