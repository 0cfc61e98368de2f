/*
 * Plays one looping music track and short one-shot sounds, looking up each clip by GameSound in a
 * serialized entry list, and keeps the mute choices in PlayerPrefs. Awake keeps the object alive
 * across scene loads, publishes it as Instance and starts the main music. Music uses a single
 * AudioSource that is added the first time it is needed. Sounds reuse any idle pooled AudioSource
 * and add a new one only when every pooled source is playing. The static flags set by MuteSounds
 * and MuteMusic stop new playback, while the PlayerPrefs values set each source's mute flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class AudioPlayer : MonoBehaviour
{
    private const string MusicMuteKey = "musicMute";
    private const string SoundMuteKey = "soundMute";
    private AudioSource _musicAudioSource;

    private static bool _muteSound;
    private static bool _muteMusic;

    private int _musicCounter;

    [SerializeField] private float _defaultVolume = 1f;

    [SerializeField] private List<AudioEntry> _audioEntrys = new List<AudioEntry>();

    private readonly List<AudioSource> _soundSources = new List<AudioSource>();

    public static bool MusicMute
    {
        get
        {
            // bool.ToString stores "True" or "False", and bool.Parse ignores case, so the "false"
            // default for a missing key reads the same way. A stored string that is not a boolean
            // makes bool.Parse throw.
            return bool.Parse(PlayerPrefs.GetString(MusicMuteKey, "false"));
        }
    }

    public void ResetTemporaryMute()
    {
        // Undoes TemporaryMuteMusic, which mutes only the source and leaves PlayerPrefs alone, by
        // going back to the stored setting.
        this._musicAudioSource.mute = MusicMute;
    }

    public void TemporaryMuteMusic()
    {
        this._musicAudioSource.mute = true;
    }

    public static bool SoundMute
    {
        get
        {
            return bool.Parse(PlayerPrefs.GetString(SoundMuteKey, "false"));
        }
    }

    public static AudioPlayer Instance { get; private set; }

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Instance = this;

        PlayMusic(GameSound.Music, 0.6f);
        // A counter of 1 matches GameSound.Music, which is the first step in ChangeMusic's cycle.
        this._musicCounter = 1;
    }

    public void MuteSounds(bool mute)
    {
        _muteSound = mute;
        _soundSources.ForEach(source => source.mute = mute);
        PlayerPrefs.SetString(SoundMuteKey, mute.ToString());
    }

    public void MuteMusic(bool mute)
    {
        _muteMusic = mute;
        _musicAudioSource.mute = mute;
        PlayerPrefs.SetString(MusicMuteKey, mute.ToString());
        if (!mute)
        {
            // Unmuting restarts GameSound.Music from the beginning at volume 0.6, whatever track
            // was playing before.
            PlayMusic(GameSound.Music, 0.6f);
        }
    }

    public void PlaySound(GameSound sound, float? volume = null)
    {
        if (_muteSound)
            return;
        // The pool grows only to the largest number of sounds that overlap, because finished
        // sources are reused.
        var audioSource = _soundSources.Where(a => !a.isPlaying).FirstOrDefault();
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
            audioSource.mute = SoundMute;
            audioSource.playOnAwake = false;
            _soundSources.Add(audioSource);
        }
        // A null volume falls back to the serialized _defaultVolume.
        audioSource.volume = volume == null ? _defaultVolume : volume.Value;
        // The stored setting is applied again on every play, so a reused source picks up any
        // change made since it was created.
        audioSource.mute = SoundMute;
        audioSource.loop = false;
        audioSource.clip = GetAudioClipFromEntryes(sound);
        audioSource.Play();
    }

    public void PlayMusic(GameSound sound, float? volume = null)
    {
        if (_muteMusic)
            return;
        if (_musicAudioSource == null)
        {
            _musicAudioSource = gameObject.AddComponent<AudioSource>();
            _musicAudioSource.mute = MusicMute;
            _musicAudioSource.playOnAwake = false;
        }

        _musicAudioSource.volume = volume == null ? _defaultVolume : volume.Value;
        _musicAudioSource.mute = MusicMute;
        _musicAudioSource.loop = true;
        _musicAudioSource.clip = GetAudioClipFromEntryes(sound);
        _musicAudioSource.Play();
    }

    public void ChangePitch(float pitch)
    {
        // Uses a DOTween pitch tween over half a second, so the pitch changes smoothly and does
        // not jump.
        this._musicAudioSource.DOPitch(pitch, 0.5f);
    }

    private void ChangeMusic()
    {
        this._musicCounter++;
        // Cycles through 1 to 5. For example, a counter of 5 goes to 6, wraps to 1 and plays
        // GameSound.Music again.
        if (this._musicCounter > 5)
        {
            this._musicCounter = 1;
        }
        GameSound nextMusic;
        switch (this._musicCounter)
        {
            case 1:
                nextMusic = GameSound.Music;
                break;
            case 2:
                nextMusic = GameSound.Music1;
                break;
            case 3:
                nextMusic = GameSound.Music2;
                break;
            case 4:
                nextMusic = GameSound.Music3;
                break;
            case 5:
                nextMusic = GameSound.Music4;
                break;
            default:
                nextMusic = GameSound.Music;
                break;
        }
        this.PlayMusic(nextMusic, 0.6f);
    }

    private AudioClip GetAudioClipFromEntryes(GameSound name)
    {
        // FirstOrDefault returns null when no entry matches, so every sound that gets requested
        // needs an entry in _audioEntrys.
        return _audioEntrys.Where(entry => entry.name == name).FirstOrDefault().clip;
    }
}

[Serializable]
public class AudioEntry
{
    public GameSound name;
    public AudioClip clip;
}
