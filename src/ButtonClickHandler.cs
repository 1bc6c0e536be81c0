using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the UI buttons: its Button's click calls OnButtonClick.
/// </summary>
[RequireComponent(typeof(Button))]
public abstract class ButtonClickHandler : MonoBehaviour
{
    protected virtual void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnButtonClick);
    }

    protected virtual void OnButtonClick()
    {
    }
}
