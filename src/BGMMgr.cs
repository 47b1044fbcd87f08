/*
 * Plays looping background music chosen by BGMType, looking each type up in a dictionary built
 * once from the serialized clip list. As a manager it reacts to game-state events: entering InGame
 * starts the in-game track and ending Result stops playback. Volume is either DefaultVolume or
 * silent.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class BGMMgr : ManagerBase<BGMMgr>
{
    private const float DefaultVolume = 0.6f;

    public enum BGMType
    {
        Title,
        InGame,
        GameOver,
        GameClear,

        FatSingle,
        SlimSingle,
    }

    [SerializeField]
    public List<BGMClip> SoundClips;
    /// <summary>
    /// Filled by initDic from SoundClips, so a type listed twice in SoundClips makes Dictionary.Add
    /// throw during Awake.
    /// </summary>
    Dictionary<BGMType, BGMClip> soundDic;

    AudioSource audioSource;

    protected override void Awake()
    {
        base.Awake();
        initDic();
        audioSource = GetComponent<AudioSource>();
        audioSource.loop = true;
    }

    void initDic()
    {
        soundDic = new Dictionary<BGMType, BGMClip>();
        foreach (var o in SoundClips)
        {
            soundDic.Add(o.type, o);
        }
    }

    public void Set(BGMType type)
    {
        // A type with no registered clip gives null, logs an error and leaves whatever track was
        // already playing.
        BGMClip clip = soundDic.ContainsKey(type) ? soundDic[type] : null;
        if (clip == null)
        {
            Debug.LogError("Not Found Sound : " + type.ToString());
            return;
        }

        audioSource.clip = clip.audioClip;
        audioSource.Play();
        audioSource.loop = true;
    }

    public void SetVolumeOnOff(bool isOn)
    {
        if (isOn)
        {
            audioSource.volume = DefaultVolume;
        }
        else
        {
            audioSource.volume = 0f;
        }
    }

    protected override void InitInGame()
    {
        base.InitInGame();
        Set(BGMType.InGame);
    }

    protected override void EndResult()
    {
        base.EndResult();
        audioSource.Stop();
    }

    protected override void Update()
    {
        base.Update();
    }
}

[System.Serializable]
public class BGMClip
{
    public BGMMgr.BGMType type;
    public AudioClip audioClip;
}
