/*
 * Plays one-shot sound effects by SEType with simple throttling. After a sound plays, other
 * requests within SoundIntervalFrame frames are dropped unless their clip has a higher priority
 * than the last one played. Volume is either DefaultVolume or silent and is set on the shared
 * AudioSource.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class SoundEffectMgr : ManagerBase<SoundEffectMgr>
{
    const int SoundIntervalFrame = 3;
    const float DefaultVolume = 0.8f;

    public enum SEType
    {
        Bom,
        Dead,
    }

    [SerializeField]
    public List<SoundEffectClip> SoundClips;
    Dictionary<SEType, SoundEffectClip> soundDic;

    /// <summary>
    /// Starts at 0, so the first request always plays.
    /// </summary>
    int NextAllowedSoundFrame;
    SoundEffectClip lastPlayedSound;

    protected override void Awake()
    {
        base.Awake();
        initDic();
        if (SoundClips != null && SoundClips.Count > 0)
        {
            // The first clip sets the starting priority to compare against.
            lastPlayedSound = SoundClips[0];
        }
    }

    void initDic()
    {
        soundDic = new Dictionary<SEType, SoundEffectClip>();
        foreach (var o in SoundClips)
        {
            soundDic.Add(o.type, o);
        }
    }

    public void Set(SEType type)
    {
        bool isPlaySE = false;

        SoundEffectClip clip = soundDic.ContainsKey(type) ? soundDic[type] : null;
        if (clip == null)
        {
            Debug.LogError("Not Found Sound : " + type.ToString());
            return;
        }


        // For example, a sound played at frame 100 sets this to 103; a request at frame 101 plays
        // only if its priority beats the last clip's, while one at frame 103 always plays.
        if (Time.frameCount >= NextAllowedSoundFrame)
        {
            isPlaySE = true;
        }
        else
        {
            // Equal priority does not win, so repeating the same effect within the window is
            // suppressed.
            if (lastPlayedSound.priority < clip.priority)
            {
                isPlaySE = true;
            }
        }

        if (isPlaySE)
        {
            NextAllowedSoundFrame = Time.frameCount + SoundIntervalFrame;
            lastPlayedSound = clip;
            GetComponent<AudioSource>().PlayOneShot(clip.audioClip);
        }
    }

    public void SetVolumeOnOff(bool isOn)
    {
        if (isOn)
        {
            GetComponent<AudioSource>().volume = DefaultVolume;
        }
        else
        {
            GetComponent<AudioSource>().volume = 0f;
        }
    }
}

[System.Serializable]
public class SoundEffectClip
{
    public SoundEffectMgr.SEType type;
    public AudioClip audioClip;
    /// <summary>
    /// Compared only against the last played clip's priority; defaults to 1.
    /// </summary>
    public float priority = 1f;
}
