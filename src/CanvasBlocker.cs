using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The blocker laid over the UI while a panel is open; a click on it raises OnClick.
/// </summary>
[RequireComponent(typeof(Button))]
public class CanvasBlocker : ButtonClickHandler
{
    public static event System.Action OnClick;

    protected override void OnButtonClick()
    {
        if (OnClick != null)
            OnClick();
    }
}
