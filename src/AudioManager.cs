/*
 * Plays background music and sound effects through two AudioSources that OnInit adds to one new
 * object kept across scene loads, so OnInit must run before any other method. Clips are loaded
 * from Resources at "Audio/" plus the MusicType name, on every call.
 */
using UnityEngine;

/// <summary>
/// 音频管理器：背景音乐与音效，音源挂在跨场景保留的物体上
/// </summary>
public class AudioManager : IManager
{
    private AudioSource bgSource;
    private AudioSource effectSource;

    public override void OnInit()
    {
        GameObject go = new GameObject("AudioManager");
        Object.DontDestroyOnLoad(go);
        bgSource = go.AddComponent<AudioSource>();
        effectSource = go.AddComponent<AudioSource>();
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    public void PlayBG(MusicType musicType, bool isLoop = true)
    {
        bgSource.clip = Resources.Load<AudioClip>("Audio/" + musicType);
        bgSource.loop = isLoop;
        bgSource.Play();
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlayEffect(MusicType musicType)
    {
        // PlayOneShot lets effects overlap, and it leaves the background clip, loop and mute
        // settings as they are.
        effectSource.PlayOneShot(Resources.Load<AudioClip>("Audio/" + musicType));
    }

    /// <summary>
    /// 背景音乐开关：false静音，true取消静音
    /// </summary>
    public void SetAudio(bool isOn)
    {
        // Only the background source is muted, so effects still sound.
        bgSource.mute = !isOn;
    }

    /// <summary>
    /// 播放或停止背景音乐
    /// </summary>
    public void SetBGM(bool isPlay)
    {
        if (isPlay)
        {
            bgSource.Play();
        }
        else
        {
            bgSource.Stop();
        }
    }
}
