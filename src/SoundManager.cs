/*
 * Plays voices on one shared AudioSource, and sound effects on a pool of AudioSources added to
 * this object as needed. Clips are loaded from Resources by path on every call.
 */
using System.Collections.Generic;
using UnityEngine;

//! サウンドマネージャー
public class SoundManager : BaseSingleton<SoundManager>
{
    //! ボイス再生
    public AudioSource m_audioVoice;

    //! SE再生(同時に鳴らす分だけ増える)
    private List<AudioSource> m_listAudioSe = new List<AudioSource>();

    //! SE再生。重ねないときは同じSEを頭から鳴らし直す
    public void PlaySe(DefineSeName.SeID seID_, bool isOverlap_ = false)
    {
        AudioClip clip = Resources.Load<AudioClip>(DefineSeName.GetFilePath(seID_));
        // Takes the first idle source. Unless isOverlap_ is set, it also takes a source already
        // holding this clip, which then restarts. Only when nothing fits is a source added, and
        // the pool is never shrunk.
        AudioSource audio = m_listAudioSe.Find(item => !item.isPlaying || (!isOverlap_ && item.clip == clip));
        if (audio == null)
        {
            audio = gameObject.AddComponent<AudioSource>();
            m_listAudioSe.Add(audio);
        }
        audio.clip = clip;
        audio.Play();
    }

    //! SE再生中か
    public bool IsNowSePlaying(DefineSeName.SeID seID_)
    {
        AudioClip clip = Resources.Load<AudioClip>(DefineSeName.GetFilePath(seID_));
        return m_listAudioSe.Exists(item => item.isPlaying && item.clip == clip);
    }

    //! ボイス再生
    public void PlayVoice(string key_)
    {
        m_audioVoice.clip = Resources.Load<AudioClip>("Sounds/Voice/" + key_);
        m_audioVoice.Play();
    }
}
