// Replaces NGUI's NGUITools (written for this project from its callers): activation helpers, lookups and UI sounds.
using UnityEngine;

public static class NGUITools
{
    static AudioSource mSoundSource;

    /// <summary>Plays a UI sound on the one UI audio source (kept across levels) and returns that source; null when
    /// there is nothing to hear.</summary>
    public static AudioSource PlaySound(AudioClip clip, float volume)
    {
        if (clip == null || volume <= 0.01f) return null;
        if (mSoundSource == null)
        {
            GameObject go = new GameObject("UI Sound");
            Object.DontDestroyOnLoad(go);
            mSoundSource = go.AddComponent<AudioSource>();
        }
        mSoundSource.PlayOneShot(clip, volume);
        return mSoundSource;
    }

    public static bool GetActive(GameObject go) => go != null && go.activeInHierarchy;

    public static bool GetActive(Behaviour mb) => mb != null && mb.enabled && mb.gameObject.activeInHierarchy;

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null && go.activeSelf != state) go.SetActive(state);
    }

    /// <summary>The first T on t or above it (looked up without adding one to a placeholder).</summary>
    public static T FindInParents<T>(Transform t) where T : Component
    {
        for (; t != null; t = t.parent)
        {
            T[] found = t.GetComponents<T>();
            if (found.Length > 0) return found[0];
        }
        return null;
    }
}
