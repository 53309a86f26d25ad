/*
 * Lazily created singleton that plays sound effects and background music through AudioSource
 * components on a persistent scene object. It keeps one source per sound id, cached in separate SE
 * and BGM dictionaries. Sources are made on first use: the play methods call AddSe or AddBgm for a
 * missing id, and those load the clip from Resources using SoundId.GetResourcePath. One BGM at a
 * time is tracked as current. PlayBgm stops it before starting another, and the no-argument
 * PlayBgm replays the last requested track. The volume setters store the level for sources created
 * later and apply it to every cached one.
 */
using System.Collections.Generic;
using UnityEngine;

using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AudioManager
{

    private static AudioManager mInstance;

    private GameObject mAudioManager;

    /// <summary>
    /// Each id maps to a single AudioSource, so an effect is always played through the same source.
    /// </summary>
    private Dictionary<SoundId.ID, AudioSource> mSeDictionary = new Dictionary<SoundId.ID, AudioSource>();
    private Dictionary<SoundId.ID, AudioSource> mBgmDictionary = new Dictionary<SoundId.ID, AudioSource>();

    private float mSeVolume = GameConst.DEFAULT_SE_VOLUME;
    private float mBgmVolume = GameConst.DEFAULT_BGM_VOLUME;

    /// <summary>
    /// SoundId.ID.NUM means that no BGM is current.
    /// </summary>
    private SoundId.ID mCurrentBGM = SoundId.ID.NUM;
    /// <summary>
    /// Last id passed to PlayBgm(id); StopBgm never clears it, which lets PlayBgm() resume that
    /// track.
    /// </summary>
    private SoundId.ID mPrevBGM = SoundId.ID.NUM;

    public AudioManager()
    {
        var objectRef = GameObject.Find("AudioManager");
        if (!objectRef)
        {
            mAudioManager = new GameObject();
            mAudioManager.name = "AudioManager";
            GameObject.DontDestroyOnLoad(mAudioManager);
        }
    }

    public static AudioManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new AudioManager();
            }
            return mInstance;
        }
    }


    /// <summary>
    /// SEを追加する
    /// </summary>
    public void AddSe(SoundId.ID id)
    {
        if (!mSeDictionary.ContainsKey(id))
        {
            // The ContainsKey check above means each id gets only one AudioSource component.
            var audioSource = mAudioManager.AddComponent<AudioSource>();
            // If no clip exists at the path, Resources.Load returns null and the source is left
            // without a clip.
            AudioClip soundData = Resources.Load(SoundId.GetResourcePath(id)) as AudioClip;

            audioSource.clip = soundData;
            audioSource.volume = mSeVolume;

            mSeDictionary.Add(id, audioSource);
        }
    }

    /// <summary>
    /// BGMを追加する
    /// </summary>
    public void AddBgm(SoundId.ID id)
    {
        if (!mBgmDictionary.ContainsKey(id))
        {
            var audioSource = mAudioManager.AddComponent<AudioSource>();
            AudioClip soundData = Resources.Load(SoundId.GetResourcePath(id)) as AudioClip;

            audioSource.clip = soundData;
            audioSource.volume = mBgmVolume;

            mBgmDictionary.Add(id, audioSource);
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// SEを再生する
    /// </summary>
    public void PlayOneShotSe(SoundId.ID id)
    {
        if (mSeDictionary.ContainsKey(id))
        {
            var aud = mSeDictionary[id];
            // PlayOneShot lets repeated calls overlap instead of restarting the sound.
            aud.PlayOneShot(aud.clip);
        }
        else
        {
            AddSe(id);
            var aud = mSeDictionary[id];
            aud.PlayOneShot(aud.clip);
        }
    }

    /// <summary>
    /// BGMを再生する
    /// </summary>
    public void PlayBgm()
    {
        if (mPrevBGM != SoundId.ID.NUM)
        {
            PlayBgm(mPrevBGM);
        }
    }

    /// <summary>
    /// BGMを再生する
    /// </summary>
    public void PlayBgm(SoundId.ID id)
    {
        // Requesting the current track again is ignored, so it keeps playing rather than
        // restarting.
        if (mCurrentBGM == id)
        {
            return;
        }

        mPrevBGM = id;
        // When mCurrentBGM is NUM, it is not in the dictionary and StopBgm does nothing.
        StopBgm(mCurrentBGM);

        if (mBgmDictionary.ContainsKey(id))
        {
            var aud = mBgmDictionary[id];
            // BGM sources are set to loop each time they are started.
            aud.loop = true;
            aud.Play();
        }
        else
        {
            AddBgm(id);
            var aud = mBgmDictionary[id];
            aud.loop = true;
            aud.Play();
        }
        mCurrentBGM = id;
    }

    /// <summary>
    /// SEを止める
    /// </summary>
    public void StopSe(SoundId.ID id)
    {
        if (mSeDictionary.ContainsKey(id))
        {
            var aud = mSeDictionary[id];
            aud.Stop();
        }
    }

    /// <summary>
    /// BGMを止める
    /// </summary>
    public void StopBgm()
    {
        StopBgm(mCurrentBGM);
        // Clearing the current id means a later PlayBgm with the same id starts it again instead
        // of returning early.
        mCurrentBGM = SoundId.ID.NUM;
    }

    /// <summary>
    /// BGMを止める
    /// </summary>
    public void StopBgm(SoundId.ID id)
    {
        if (mBgmDictionary.ContainsKey(id))
        {
            var aud = mBgmDictionary[id];
            aud.Stop();
        }
    }

    //--------------------------------------------------

    /// <summary>
    /// Seのボリュームを設定する
    /// </summary>
    public void SetSeVolume(float volume)
    {
        // Stored so that sources added later by AddSe get the same volume.
        mSeVolume = volume;

        foreach(var soundData in mSeDictionary)
        {
            soundData.Value.volume = volume;
        }
    }

    /// <summary>
    /// Bgmのボリュームを設定する
    /// </summary>
    public void SetBgmVolume(float volume)
    {
        mBgmVolume = volume;

        foreach(var soundData in mBgmDictionary)
        {
            soundData.Value.volume = volume;
        }
    }

}
