/*
 * Health bar that drains continuously, faster with more injuries. ShowPanel slides the panel in
 * and then starts the HeartBeat loop. Each beat restarts the drain through DecHP with the injury
 * count, plays a pulse whose steps shorten as the count grows, and 0.2 seconds later recurses with
 * the current count. Update reloads the minigame scene once the bar is nearly empty.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using OBTAVEL_Prototype;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
public class HealthController : MonoBehaviour
{
    public Slider healthBar;
    public RectTransform heart;
    public PauseButton pauseButton;
    private RectTransform healthPanel;
    private int injuryCount;
    IEnumerator AnimateSliderOverride;
    float seconds = 300;



    public int InjuryCount
    {
        get
        {
            return injuryCount;
        }

        set
        {
            injuryCount = value;
        }
    }

    public void ShowPanel()
    {
        healthPanel = GetComponent<RectTransform>();

        healthPanel.DOAnchorPos(new Vector2(100, healthPanel.anchoredPosition.y), 1).SetEase(Ease.Linear).OnComplete(() =>
        {
            HeartBeat(injuryCount);
        });
    }

    bool openPause;
    void Update () {
        if(healthBar.value < 0.005f && !openPause) {
            print (healthBar.value);
            print ("reload");
            openPause = true;
            SceneLoader.Instance.SwitchToScene (Scenes.Scene9minigame);
        }
    }

    void HeartBeat(int injurys)
    {
        float valueOfBeat = injurys;
        DecHP(valueOfBeat);
        // DecHP has already received the raw count, so zero injuries reach it as 0; only the pulse
        // timing is clamped to 1.
        if (valueOfBeat == 0) valueOfBeat = 1;
        Sequence heartBeat = DOTween.Sequence();
        heartBeat.Append(heart.DOSizeDelta(new Vector2(90, 90), 0.3f / valueOfBeat));
        heartBeat.Append(heart.DOSizeDelta(new Vector2(75, 75), 0.2f / valueOfBeat));
        heartBeat.Append(heart.DOSizeDelta(new Vector2(90, 90), 0.3f / valueOfBeat));
        heartBeat.Append(heart.DOSizeDelta(new Vector2(75, 75), 0.5f / valueOfBeat));
        heartBeat.AppendCallback(delegate
        {
            DOVirtual.DelayedCall(0.2f, () =>
            {
                HeartBeat(injuryCount);
            });

        });
    }

    public void DecHP(float coeff)
    {
        DOTween.Kill("dec", false);
        // The duration scales with the remaining value, so the drain rate is coeff/300 per second.
        // Example: a full bar with 2 injuries empties in 150 seconds. With coeff 0 the float
        // division gives an infinite duration.
        healthBar.DOValue(0, seconds / coeff * healthBar.value).SetEase(Ease.Linear).SetId("dec");
    }
	
}
