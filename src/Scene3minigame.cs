/*
 * Sequences the minigame intro. After one second, stage 1 plays a voice sequence. When the
 * sequence's returned duration elapses, stage 2 starts the slider timer and lets the plane accept
 * taps. currentStage records which stage was reached.
 */
using UnityEngine;

public class Scene3minigame : MonoBehaviour
{
    public enum Stages
    {
        DoNothing = 0,
        stage1 = 1,
        stage2 = 2,

        
    }

    [Tooltip("Slider script link"),SerializeField]
    public SliderScript slider;
    [Tooltip("Plane controller script link"), SerializeField]
    public PlaneController plane;
    [Tooltip("Trail"), SerializeField]public TrailRenderer trail;
    public Stages currentStage = Stages.DoNothing;

    void Start()
    {
        // Layer id 0 is the default sorting layer. Order 100 draws the trail above lower-ordered
        // renderers on that layer.
        trail.sortingLayerID = 0;
        trail.sortingOrder = 100;

        Invoke("Stage1",1f);
    }
    
    private void Stage1()
    {
        currentStage = Stages.stage1;
        // PlaySound returns the sequence length, so Stage2 fires exactly when the voice lines end.
        Invoke("Stage2",AudioController.PlaySound(new string[] { "prm-8", "|| 0.2", "prm-9" }, 0f));
        
    }
    private void Stage2()
    {
        currentStage = Stages.stage2;
        slider.StartCr();
        plane.StartMinigame();
    }
}
