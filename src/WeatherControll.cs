/*
 * Runs the background storm. Start plays the storm music at half volume and schedules a lightning
 * strike every 4 seconds without end. Each strike moves the bolt particles to a random x between
 * -6.3 and 6.3, plays them and pulses the camera bloom. The public overload lets callers choose
 * the strength and position.
 */
using DG.Tweening;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class WeatherControll : MonoBehaviour
{
    public ParticleSystem thunderBolt;
    public BloomOptimized flash;

    void Start()
    {
        // Passing true makes the delay ignore Time.timeScale, and SetLoops(-1) repeats it forever.
        DOVirtual.DelayedCall(4, ThunderBoltPunch, true).SetLoops(-1);
        AudioController.PlayMusic("backStormEffect");
        AudioController.SetMusicVolume(0.5f);
    }

    void Update()
    {
    }

    private void ThunderBoltPunch()
    {
        float thunderStrength = Random.Range(1f, 1.5f);
        thunderBolt.transform.position = new Vector2(Random.Range(-6.3f, 6.3f), thunderBolt.transform.position.y);
        thunderBolt.Play();
        DOVirtual.Float(0.0f, thunderStrength, 0.1f, SetBloomIntens).OnComplete(() =>
        {
            // The second 0.05 s pulse goes up to a random level between 0 and thunderStrength, and
            // the final call forces bloom back to 0 so the screen does not stay lit.
            DOVirtual.Float(0.0f, Random.Range(thunderStrength, 0.0f), 0.05f, SetBloomIntens).OnComplete(() => { SetBloomIntens(0.0f); });
        });
        DOVirtual.Float(0.0f, thunderStrength, 0.1f, SetBloomIntens);
    }

    public void ThunderBoltPunch(float thunderStrength, Vector2 pos)
    {
        // Unlike the timed strike, the position and strength come from the caller rather than
        // being randomized.
        thunderBolt.transform.position = pos;
        thunderBolt.Play();
        DOVirtual.Float(0.0f, thunderStrength, 0.1f, SetBloomIntens).OnComplete(() =>
        {
            DOVirtual.Float(0.0f, Random.Range(thunderStrength, 0.0f), 0.05f, SetBloomIntens).OnComplete(() => { SetBloomIntens(0.0f); });
        });
        DOVirtual.Float(0.0f, thunderStrength, 0.1f, SetBloomIntens);
    }

    private void SetBloomIntens(float value)
    {
        flash.intensity = value;
    }
}
