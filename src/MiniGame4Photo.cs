using DG.Tweening;
using UnityEngine;

public partial class MiniGame4
{
    /// <summary>
    /// Tweens a mark on the photo (child 0 the tick, 1 the cross) to scale and color over duration:
    /// 0.5 and white stamps it in from its 1.5 rest scale, duration 0 puts it back at once.
    /// </summary>
    private void PhotoReset(int markIndex, float scale, float duration, Color color)
    {
        Transform mark = photo.transform.GetChild(markIndex);
        mark.DOScale(scale, duration);
        mark.GetComponent<SpriteRenderer>().DOColor(color, duration);
    }
}
