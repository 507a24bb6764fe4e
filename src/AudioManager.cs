using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays clips on audio sources that live on one object kept across scene loads.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    private GameObject m_pRoot;

    private readonly List<AudioSource> m_listSource = new List<AudioSource>();

    public void Play(AudioClip clip, bool loop)
    {
        AudioSource source = m_listSource.Find(s => !s.isPlaying);
        if (source == null)
        {
            if (m_pRoot == null)
            {
                m_pRoot = new GameObject("AudioManager");
                Object.DontDestroyOnLoad(m_pRoot);
            }
            source = m_pRoot.AddComponent<AudioSource>();
            m_listSource.Add(source);
        }
        source.clip = clip;
        source.loop = loop;
        source.Play();
    }

    public void Stop(string clipName)
    {
        foreach (AudioSource source in m_listSource)
        {
            if (source.clip != null && source.clip.name == clipName)
            {
                source.Stop();
            }
        }
    }

    public void StopAll()
    {
        foreach (AudioSource source in m_listSource)
        {
            source.Stop();
        }
    }
}
