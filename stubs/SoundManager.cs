// Stand-in for the SoundManager asset-store kit (not available): a small working replacement on the stand-in AudioSource, written for this project; only the members the game's code calls.
// Clips come from Resources: Sounds/<name>, a random one of Sounds/<group>/, music from Music/<connection>/.
using UnityEngine;

public static class SoundManager
{
    static float volumeSFX = 1f;
    static float volumeMusic = 1f;
    static bool mutedSFX;
    static bool mutedMusic;
    static GameObject host;
    static AudioSource music;
    static AudioSource sfx;

    // One persistent object holds the music source and the shared SFX source; made again after an engine reset.
    static void EnsureHost()
    {
        if (host != null) return;
        host = new GameObject("SoundManager");
        Object.DontDestroyOnLoad(host);
        music = host.AddComponent<AudioSource>();
        sfx = host.AddComponent<AudioSource>();
    }

    public static AudioClip Load(string name)
    {
        return Resources.Load<AudioClip>("Sounds/" + name);
    }

    public static AudioClip LoadFromGroup(string group)
    {
        var clips = Resources.LoadAll<AudioClip>("Sounds/" + group);
        if (clips == null || clips.Length == 0) return null;
        return clips[Random.Range(0, clips.Length)];
    }

    // Plays clip number clipIndex of Music/<connectionName>/ on the looping music source. There are no
    // cross-fades here, so `immediately` changes nothing; the track already playing is left alone.
    public static void PlayConnection(string connectionName, bool immediately, int clipIndex)
    {
        var clips = Resources.LoadAll<AudioClip>("Music/" + connectionName);
        if (clips == null || clips.Length == 0)
        {
            Debug.LogError("SoundManager: no music in Music/" + connectionName);
            return;
        }
        var clip = clipIndex >= 0 && clipIndex < clips.Length ? clips[clipIndex] : clips[0];
        EnsureHost();
        if (music.isPlaying && music.clip != null && music.clip.name == clip.name) return;
        music.clip = clip;
        music.loop = true;
        music.volume = volumeMusic;
        music.mute = mutedMusic;
        music.Play();
    }

    public static void PlaySFX(AudioClip clip)
    {
        EnsureHost();
        PlaySFX(sfx, clip);
    }

    public static void PlaySFX(AudioSource source, AudioClip clip)
    {
        PlaySFX(source, clip, false, 0f, volumeSFX);
    }

    public static void PlaySFX(AudioSource source, AudioClip clip, bool loop, float delay, float volume)
    {
        if (source == null || clip == null) return;
        source.clip = clip;
        source.loop = loop;
        source.volume = mutedSFX ? 0f : volume;
        if (delay > 0f) source.PlayDelayed(delay);
        else source.Play();
    }

    public static void StopSFXObject(AudioSource source)
    {
        if (source != null) source.Stop();
    }

    public static void SetVolumeSFX(float volume) { volumeSFX = volume; }

    public static float GetVolumeSFX() { return volumeSFX; }

    public static void SetVolumeMusic(float volume)
    {
        volumeMusic = volume;
        if (music != null) music.volume = volume;
    }

    public static void MuteSFX(bool mute) { mutedSFX = mute; }

    public static void Mute(bool mute)
    {
        mutedSFX = mute;
        mutedMusic = mute;
        if (music != null) music.mute = mute;
    }
}
