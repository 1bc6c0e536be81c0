/*
 * The tool panel slides in on Start and records which tool is selected. ChoosTool maps the pressed
 * button's tag to a tool, shows only that tool's highlight image and kills tweens with id "tool".
 * buttonImage needs three entries in the order hammer, wrench, extinguisher; an unknown tag
 * changes nothing.
 */
using DG.Tweening;
using UnityEngine;

public class ToolChooser : MonoBehaviour 
{
    public GameObject[] buttonImage;
    public enTools currentTool = enTools.None;

    private RectTransform toolsPanel;

    void Start()
    {
        toolsPanel = GetComponent<RectTransform>();
        // The panel's anchored x eases to -100 over 1 s, keeping its y.
        toolsPanel.DOAnchorPos(new Vector2(-100, toolsPanel.anchoredPosition.y), 1).SetEase(Ease.OutQuad);
    }

    public void ChoosTool(GameObject obj)
    {
        switch (obj.tag)
        {
            case "hammer":
                ResetButtons();
                DOTween.Kill("tool");
                buttonImage[0].SetActive(true);
                currentTool = enTools.Hammer;
                break;

            case "wrench":
                ResetButtons();
                DOTween.Kill("tool");
                buttonImage[1].SetActive(true);
                currentTool = enTools.Wrench;
                break;

            case "extinguisher":
                ResetButtons();
                DOTween.Kill("tool");
                buttonImage[2].SetActive(true);
                currentTool = enTools.Extinguisher;
                break;
        }
    }

    private void ResetButtons()
    {
        buttonImage[0].SetActive(false);
        buttonImage[1].SetActive(false);
        buttonImage[2].SetActive(false);
    }
}
