/*
 * Creates two AudioSources on its own object in Awake, a looping one for music and one for
 * effects, each starting at the volume saved in PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// 声音管理：背景音乐和音效各用一个AudioSource，音量存在PlayerPrefs里
/// </summary>
public class audioManager : MonoBehaviour
{
    private AudioSource music;
    private AudioSource effect;

    public static audioManager GetInstance()
    {
        return GetInstance<audioManager>.Instance();
    }

    void Awake()
    {
        music = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
        music.loop = true;
        music.volume = GetVolume(true);
        effect = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
        effect.volume = GetVolume(false);
    }

    public void PlaySoundEffect(string resPath)
    {
        // PlayOneShot lets effects overlap without cutting each other off.
        effect.PlayOneShot(Resources.Load(resPath, typeof(AudioClip)) as AudioClip);
    }

    public void PlayMainMuisc(string resPath)
    {
        music.clip = Resources.Load(resPath, typeof(AudioClip)) as AudioClip;
        music.Play();
    }

    public float GetVolume(bool isMusic)
    {
        // A volume never saved defaults to 1, full volume.
        return PlayerPrefs.GetFloat(isMusic ? "musicVolume" : "effectVolume", 1);
    }

    public void SetVolume(float volume, bool isMusic)
    {
        // Stored before being applied, so a later instance's Awake starts at this value.
        PlayerPrefs.SetFloat(isMusic ? "musicVolume" : "effectVolume", volume);
        (isMusic ? music : effect).volume = volume;
    }
}
