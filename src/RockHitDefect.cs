/*
 * A rock flies sideways into a defect spawn point, strikes it and leaves a damage sprite with a
 * wobbling casing that hammer taps mend one frame at a time. Start lines the object and the rock
 * up with HitPoint, copies the spawn point's sorting order and gives HitPoint this object's tag,
 * then tweens the rock in. The tween's completion runs StartInjury, which caches the two renderers
 * that FixInjury needs. Each FixInjury call advances spriteIndex by one frame; on the last frame
 * it clears the sprites and, after 0.2 s, DestroyInjury hands the spawn point back to the spawner.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class RockHitDefect : Defect
{
    public Transform angryRock;
    public ParticleSystem sparks;
    public Sprite[] injure;
    public Sprite[] casing;

    private int spriteIndex;
    private int spriteOrder;
    private SpriteRenderer spriteRendererInjure;
    private SpriteRenderer spriteRendererCasing;

    protected override void Start()
    {
        // The injury sprite sorts at the spawn point's order and the casing one above it, so each
        // defect layers like its slot.
        spriteOrder = HitPoint.GetComponent<DefectSpawnPoint>().orderInLayer;
        Reposition();
        RockMoove();
        HitPoint.gameObject.tag = gameObject.tag;
    }

    private void OnDisable()
    {
    }

    public override void FixInjury()
    {
        // Until the rock arrives there is no damage to mend.
        if (spriteRendererInjure == null) return;
        // spriteIndex starts at 0, where InjuryEffect leaves the frames. With 5 frames, taps one
        // to four show frames 1 to 4 and the fifth tap takes the else branch, so casing needs at
        // least as many entries as injure.
        if (spriteIndex + 1 != injure.Length)
        {
            AudioController.PlaySound("hammer" + Random.Range(1, 3).ToString());
            spriteIndex++;
            spriteRendererInjure.sprite = injure[spriteIndex];
            spriteRendererCasing.sprite = casing[spriteIndex];
            spriteRendererCasing.transform.localPosition = RepositionSprite(spriteIndex);
        }
        else
        {
            AudioController.PlaySound("hammer" + Random.Range(1, 3).ToString());
            // The short delay lets the hammer sound and sparks play before the object is
            // destroyed.
            DOVirtual.DelayedCall(0.2f, DestroyInjury);
            // With the collider off, no further taps can pick this rock.
            GetComponent<Collider2D>().enabled = false;
            spriteRendererInjure.sprite = null;
            spriteRendererCasing.sprite = null;
        }
        sparks.Play();
    }

    protected override void Reposition()
    {
        angryRock.transform.position = new Vector2(angryRock.transform.position.x, HitPoint.position.y);
        transform.position = HitPoint.position;
    }

    private void RockMoove()
    {
        // Only x is tweened, over 0.3 s, since Reposition has already matched the rock's y to
        // HitPoint.
        angryRock.DOMoveX(HitPoint.position.x, 0.3f).SetEase(Ease.Linear).OnComplete(() =>
        {
            StartInjury();
            AudioController.PlaySound("gradHit" + Random.Range(1, 3).ToString());
        });
    }

    protected override void StartInjury()
    {
        sparks.Play();
        spriteRendererInjure = transform.GetChild(0).GetComponent<SpriteRenderer>();
        spriteRendererCasing = transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>();
        spriteRendererInjure.sortingOrder = spriteOrder;
        spriteRendererCasing.sortingOrder = spriteOrder + 1;
        // The casing rocks to 12 degrees and back forever until the object is destroyed.
        spriteRendererCasing.GetComponent<Transform>().DORotate(new Vector3(0, 0, 12), 0.2f).SetLoops(-1, LoopType.Yoyo);
        StartCoroutine(InjuryEffect());
        // The rock bounces off up and to the left, to x between -15 and -10 at y 6, spinning 1200
        // degrees.
        angryRock.DOMove(new Vector2(Random.Range(-15f, -10f), 6), 0.5f).SetEase(Ease.Linear);
        angryRock.DORotate(new Vector3(0, 0, 1200), 0.5f);
    }

    protected override void DestroyInjury()
    {
        AudioController.PlaySound("PUZZLE_Success");
        DefectSpawner spawner = GameObject.FindWithTag("scripts").GetComponent<DefectSpawner>();
        // The parent is the spawn point, moved from the occupied list back to the free one.
        spawner.badhitPonts.Remove(transform.parent);
        spawner.hitPoints.Add(transform.parent);
        if (!spawner.Tutorial)
            spawner.healthController.InjuryCount--;

        if (spawner.Tutorial)
            TutorialScene9.Instance.Stage3();

        Destroy(gameObject);
    }

    private IEnumerator InjuryEffect()
    {
        // Frames play backwards from the last to frame 0, 0.02 s apiece. With 5 frames that takes
        // about 0.1 s and ends on frame 0, which is the frame spriteIndex assumes.
        for (int i = injure.Length; i > 0; i--)
        {
            spriteRendererInjure.sprite = injure[i - 1];
            spriteRendererCasing.sprite = casing[i - 1];
            spriteRendererCasing.transform.localPosition = RepositionSprite(i - 1);
            yield return new WaitForSeconds(0.02f);
        }
    }

    /// <summary>
    /// Casing offset per frame; any index other than 0 to 3 yields (0, 0).
    /// </summary>
    private Vector2 RepositionSprite(int index)
    {
        Vector2 offset = new Vector2(0, 0);
        switch (index)
        {
            case 0: offset = new Vector2(-0.7f, -0.35f); break;
            case 1: offset = new Vector2(-0.59f, -0.32f); break;
            case 2: offset = new Vector2(-0.47f, -0.27f); break;
            case 3: offset = new Vector2(-0.34f, -0.23f); break;
            case 4: offset = new Vector2(0, 0); break;
        }
        return offset;
    }
}
