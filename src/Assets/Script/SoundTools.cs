using UnityEngine;

/// <summary>
/// 声音对象的管理：每个声音是 parent 下的一个同名对象
/// </summary>
public static class SoundTools
{
    /// <summary>
    /// 播放 path 下名为 name 的声音；已有同名对象时重用它
    /// </summary>
    public static void Play(Transform parent, string path, string name, bool loop, int priority, bool mute, float volume, float panStereo, float delay)
    {
        // The name is looked up among parent's children, so each sound is created once and reused.
        Transform trans = parent.Find(name);
        if (trans == null)
        {
            GameObject prefab = Resources.Load<GameObject>(path + name);
            // If no prefab exists at path + name, an empty object is used and gets an AudioSource
            // below.
            GameObject obj = prefab != null ? Object.Instantiate(prefab) : new GameObject();
            obj.name = name;
            obj.transform.SetParent(parent);
            trans = obj.transform;
        }
        AudioSource audio = trans.GetComponent<AudioSource>();
        if (audio == null)
        {
            audio = trans.gameObject.AddComponent<AudioSource>();
        }
        // The clip is loaded only once, and later calls keep the clip already assigned.
        if (audio.clip == null)
        {
            audio.clip = Resources.Load<AudioClip>(path + name);
        }
        audio.loop = loop;
        audio.priority = priority;
        audio.mute = mute;
        audio.volume = volume;
        audio.panStereo = panStereo;
        // The settings above are applied on every call before playback starts after delay seconds.
        audio.PlayDelayed(delay);
    }

    /// <summary>
    /// 停止 parent 下所有声音，destroy 时删除声音对象
    /// </summary>
    public static void StopALL(Transform parent, bool destroy)
    {
        // Object.Destroy is deferred until the end of the frame, so childCount and the indices
        // stay valid during this loop.
        for (int i = 0; i < parent.childCount; i++)
        {
            Stop(parent, parent.GetChild(i).name, destroy);
        }
    }

    public static void MuteALL(Transform parent, bool mute)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            AudioSource audio = parent.GetChild(i).GetComponent<AudioSource>();
            if (audio != null)
            {
                audio.mute = mute;
            }
        }
    }

    public static void SetVolume(Transform parent, float volume)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            AudioSource audio = parent.GetChild(i).GetComponent<AudioSource>();
            if (audio != null)
            {
                audio.volume = volume;
            }
        }
    }

    /// <summary>
    /// 停止 parent 下名为 name 的声音，destroy 时删除它
    /// </summary>
    public static void Stop(Transform parent, string name, bool destroy)
    {
        Transform trans = parent.Find(name);
        if (trans == null)
        {
            // An unknown name does nothing.
            return;
        }
        AudioSource audio = trans.GetComponent<AudioSource>();
        if (audio != null)
        {
            audio.Stop();
        }
        if (destroy)
        {
            Object.Destroy(trans.gameObject);
        }
    }
}
