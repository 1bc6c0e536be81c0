/*
 * Sets up a level-select button from saved progress. The button whose openIndex equals
 * LevelComplite pulses and reveals its path children one every 0.25 seconds; for example, four
 * children take one second. A button whose own openIndex key is at least 1 shows its whole path at
 * once. Both cases make the button interactable.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonLevelOpener : MonoBehaviour {

    public int openIndex;
    public Transform path;
    private Button button;
    List<int> tmp = new List<int>();

    void Start()
    {
        button = GetComponent<Button>();

        // Seeds progress so that on a fresh save the button with openIndex 0 is the one opened.
        if (!PlayerPrefs.HasKey("LevelComplite")) { PlayerPrefs.SetInt("LevelComplite", 0); }

        if (PlayerPrefs.GetInt("LevelComplite") == openIndex) {
            StartCoroutine(ShowPath());
            button.GetComponent<RectTransform>().DOSizeDelta(new Vector2(180, 180), 0.2f).SetLoops(-1, LoopType.Yoyo);
            button.interactable = true;
        } else if (PlayerPrefs.GetInt(openIndex.ToString()) >= 1)
        {
            for (int i = 0; i < path.childCount; i++)
            {
                path.GetChild(i).gameObject.SetActive(true);
            }
            button.interactable = true;
        }
    }

    IEnumerator ShowPath()
    {
        float interval = 0.25f;
        if (path != null) {
            for (int i = 0; i < path.childCount; i++)
            {
                yield return new WaitForSeconds(interval);
                path.GetChild(i).gameObject.SetActive(true);
            }
        }
    }
}
