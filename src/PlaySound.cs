/*
 * Sound effect: Start falls back to the first AudioSource found under the root, and Execute plays
 * the clip as a one-shot, throttled by the base pause.
 */
using UnityEngine;

public class PlaySound : EffectBase
{
    [Header("If source is not assigned, will go to root and search children")]
    public AudioSource source;
    public AudioClip clip;


    void Start()
    {
        if (source == null)
        {
            source = transform.root.GetComponentInChildren<AudioSource>();
        }
    }

    public override void Execute()
    {
        if(! IsTimeOk())
        {
            return;
        }

        if (source == null)
        {
            Debug.LogError("No AudioSource found for " + name);
        }
        else if (clip != null)
        {
            source.PlayOneShot(clip);
        }

        // The stamp is set even when nothing played.
        SetTimeStamp();

    }
}
