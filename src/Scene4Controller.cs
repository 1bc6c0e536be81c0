/*
 * Makes the object bob without end: it moves local Y by a random offset in ±0.1 over a random time
 * below 0.25 s, moves back by the same offset, then starts again. Tweens carry the id "fly" so
 * they can be found by id.
 */
using DG.Tweening;
using UnityEngine;

public class Scene4Controller : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        FLyAnim();
    }
    private void FLyAnim()
    {
        float time = RandomValues(0, 0.25f);
        float offset = RandomValues(-0.1f, 0.1f);
        // The target comes from the current y. For example, at y 2 with offset 0.05, the first
        // tween aims at 2.05 and the second at the then-current y minus 0.05.
        transform.DOLocalMoveY(transform.position.y + offset, time, false).OnComplete(() =>
        {
            transform.DOLocalMoveY(transform.position.y - offset, time, false).OnComplete(FLyAnim).SetId("fly");
        }).SetId("fly");

    }

    private float RandomValues(float min, float max)
    {
        return Random.Range(min, max);
    }
}
