/*
 * Idle bobbing: FLyAnim moves the plane by a random offset and back over the same random time,
 * then repeats. HitAnim stops it, shakes for 2 seconds, then resumes bobbing.
 */
using UnityEngine;
using DG.Tweening;

public class PlaneMinigame9 : MonoBehaviour {

	void Start () {
        FLyAnim();
    }

    void FLyAnim() {
        float time = RandomValues(0f, 0.25f);
        float offset = RandomValues(-0.1f, 0.1f);
        transform.DOLocalMoveY(transform.position.y + offset, time).SetId("fly").OnComplete(delegate {
            transform.DOLocalMoveY(transform.position.y - offset, time).SetId("fly").OnComplete(FLyAnim);
        });
    }

    float RandomValues(float min, float max) {
        return Random.Range(min, max);
    }

    public void HitAnim() {
        DOTween.Kill("fly", false);
        transform.DOShakePosition(2f, 0.25f, 8, 90).OnComplete(FLyAnim);
    }

}
