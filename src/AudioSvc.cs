/*
 * Plays clips on two AudioSource channels, one for gameplay and one for the UI, behind a
 * MonoSingleton. Each play call replaces whatever clip was set on that channel.
 */
using DG.Tweening;
using Lean.Pool;
using UnityEngine;
using UnityEngine.UI;

public class AudioSvc : MonoSingleton<AudioSvc>
{
    public AudioSource gameAudio;
    public AudioSource uiAudio;
    public void Init()
    {
    }

    /// <summary>
    /// Silences both channels by setting their volume, not by stopping them. Calling it with 1
    /// restores full volume.
    /// </summary>
    public void StopAudio(float value = 0f)
    {
        gameAudio.volume = value;
        uiAudio.volume = value;
    }
    public void PlayUIAudio(AudioClip name)
    {
        uiAudio.clip = name;
        uiAudio.Play();
    }

    public void PlayGameAudio(AudioClip name)
    {
        gameAudio.clip = name;
        gameAudio.Play();
    }
}
