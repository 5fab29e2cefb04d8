using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 声音管理：一个背景音乐、一个音效、一个引导语音的 AudioSource，挂在 Client 下。
/// 音乐受设置 EnableMusic 控制，音效和语音受 EnableSound 控制。
/// </summary>
public class SoundMgr
{
    private const string SoundPath = "Audio/Sound/";
    private const string VoicePath = "Audio/Voice/";

    public static SoundMgr Instance { get; private set; }

    private AudioSource music;
    private AudioSource sound;
    private AudioSource voice;

    private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    /// <summary>
    /// Construction sets Instance, so the newest SoundMgr wins. Init must run before any play call.
    /// </summary>
    public SoundMgr()
    {
        Instance = this;
    }

    public void Init(Transform parent)
    {
        GameObject root = new GameObject("SoundMgr");
        root.transform.parent = parent;
        music = CreateSource(root);
        sound = CreateSource(root);
        voice = CreateSource(root);
    }

    private AudioSource CreateSource(GameObject root)
    {
        AudioSource source = root.AddComponent<AudioSource>();
        // Without this, each new source would play as soon as it is added.
        source.playOnAwake = false;
        return source;
    }

    /// <summary>
    /// 播放背景音乐，path 为 Resources 下的路径。音乐关闭时不播放。
    /// </summary>
    public void Play(string path, bool loop = false)
    {
        // The setting is read only when playback starts. Turning music off does not stop a track
        // already playing.
        if (!CVar.GetSafeCvar(GameSet.EnableMusic, true).Boolean)
        {
            return;
        }
        music.clip = GetClip(path);
        music.loop = loop;
        music.Play();
    }

    /// <summary>
    /// 停止背景音乐
    /// </summary>
    public void Stop()
    {
        music.Stop();
    }

    /// <summary>
    /// 背景音乐音量
    /// </summary>
    public void SetVolume(float volume)
    {
        music.volume = volume;
    }

    /// <summary>
    /// 播放 Audio/Sound 下的音效
    /// </summary>
    public void PlayClip(string name)
    {
        PlayClip(GetClip(SoundPath + name));
    }

    public void PlayClip(AudioClip clip)
    {
        if (clip != null && CVar.GetSafeCvar(GameSet.EnableSound, true).Boolean)
        {
            // PlayOneShot lets effects overlap instead of cutting each other off.
            sound.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// 播放 Audio/Voice 下的引导语音，新的语音打断正在播的
    /// </summary>
    public void PlayGuideClip(string name)
    {
        if (!CVar.GetSafeCvar(GameSet.EnableSound, true).Boolean)
        {
            return;
        }
        // Assigning the clip and calling Play restarts the source, which is what interrupts an
        // older voice.
        voice.clip = GetClip(VoicePath + name);
        voice.Play();
    }

    public void StopGuideVoice()
    {
        voice.Stop();
    }

    private AudioClip GetClip(string path)
    {
        AudioClip clip;
        if (!clips.TryGetValue(path, out clip))
        {
            // Resources.Load returns null for a missing path, and that null is cached too, so the
            // load is not retried.
            clip = Resources.Load<AudioClip>(path);
            clips.Add(path, clip);
        }
        return clip;
    }

    public void Dispose()
    {
        clips.Clear();
        // Instance is cleared only if it still points here, so disposing an old manager keeps a
        // newer one.
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
