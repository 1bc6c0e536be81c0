/*
 * Flashes a sprite: fades it to opaque white, then back to clear.
 */
using DG.Tweening;
using UnityEngine;

public class CameraFlashController : MonoBehaviour
{
    private SpriteRenderer spr;
    // Start is called before the first frame update
    void Start()
    {
        spr = GetComponent<SpriteRenderer>();
    }

    public void DoFlash()
    {
        // The fade-out is chained in OnComplete so it starts only after the 0.2 s fade-in
        // finishes.
        spr.DOColor(Color.white, 0.2f).OnComplete(()=> spr.DOColor(Color.clear, 0.2f));
        
    }

    void FadeOut()
    {
        spr.DOColor(Color.clear, 0.2f);

    }
    
}
