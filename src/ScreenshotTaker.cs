/*
 * Makes the photo shown after a shot. A real photo renders camera1, placed at the given position,
 * into a 500×500 texture and shows it on screenShotContainer's SpriteRenderer. A fake photo picks
 * a sprite from fakePhotos. Both end by showing MiniGame4's photoOverlay on the same object, which
 * lets the next shot be taken.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class ScreenshotTaker : MonoBehaviour
{
    [Tooltip("Camera to use for the screenshot")]
    public Camera camera1;

    [Tooltip("Screenshot will be applyed to SpriteRenderer of this object")]
    public GameObject screenShotContainer;
    [Tooltip("Fake photos")]
    public Sprite[] fakePhotos;
    private Texture2D screenShot;

    /// <summary>
    /// Runs as a coroutine so the real path can wait for the end of the frame.
    /// </summary>
    public void TakeSceen(bool isFake, Vector2 screenshotPos)
    {
        StartCoroutine(TakeScreenShot(isFake, screenshotPos));
    }

    IEnumerator TakeScreenShot(bool isFake, Vector2 screenshotPos)
    {
        if (!isFake)
        {
            yield return new WaitForEndOfFrame();

            RenderTexture rt = new RenderTexture(500, 500, 24);
            camera1.gameObject.SetActive(true);
            // Assigning a Vector2 to position sets z to 0.
            camera1.transform.position = screenshotPos;
            camera1.targetTexture = rt;
            // The previous photo's texture is released before the next one is made.
            if (screenShot != null) Destroy(screenShot);
            screenShot = new Texture2D(500, 500, TextureFormat.RGB24, false);
            camera1.Render();
            // ReadPixels copies from the active RenderTexture, so rt must be made active after
            // Render and before the read.
            RenderTexture.active = rt;
            screenShot.ReadPixels(new Rect(0, 0, 500, 500), 0, 0);
            screenShot.Apply();
            camera1.targetTexture = null;
            RenderTexture.active = null;
            camera1.gameObject.SetActive(false);
            Destroy(rt);
            // The sprite uses screenShot directly, with its pivot at the centre; that texture is
            // destroyed when the next real photo is taken.
            Sprite tempSprite = Sprite.Create(screenShot, new Rect(0, 0, 500, 500), new Vector2(0.5f, 0.5f));
            screenShotContainer.SetActive(true);
            screenShotContainer.GetComponent<SpriteRenderer>().sprite = tempSprite;
            GetComponent<MiniGame4>().photoOverlay.SetActive(true);
        }
        else
        {
            screenShotContainer.SetActive(true);
            // Random.Range(0, 3) with ints gives 0, 1 or 2, so fakePhotos needs at least three
            // entries.
            screenShotContainer.GetComponent<SpriteRenderer>().sprite = fakePhotos[Random.Range(0, 3)];
            GetComponent<MiniGame4>().photoOverlay.SetActive(true);
        }
    }
}
