/*
 * Lazily created singleton that plays clips from Resources/sound/ on three AudioSources sharing
 * one GameObject: the main background track, a second track layered over it, and one-shot effects.
 * Every public method calls CheckSource first. CheckSource rebuilds the object and all three
 * sources whenever the object is missing.
 */
using UnityEngine;

/// <summary>
/// 声音：背景音乐、叠在上面的第二背景音乐、音效。声音文件在Resources/sound/下
/// </summary>
public class AudioManager
{
    private static AudioManager instance;
    public static AudioManager GetInstance()
    {
        if (instance == null)
        {
            instance = new AudioManager();
        }
        return instance;
    }

    private GameObject go;
    private AudioSource bgm;
    private AudioSource secbgm;
    private AudioSource sound;

    //放声音的物体，没有(或被销毁了)就新建
    private void CheckSource()
    {
        // Unity's overloaded equality treats a destroyed GameObject as null, so a destroyed object
        // is also rebuilt here.
        if (go == null)
        {
            go = new GameObject("AudioManager");
            bgm = go.AddComponent<AudioSource>();
            secbgm = go.AddComponent<AudioSource>();
            sound = go.AddComponent<AudioSource>();
        }
    }

    private AudioClip GetClip(string name)
    {
        return Resources.Load<AudioClip>("sound/" + name);
    }

    public void PlaySound(string name)
    {
        CheckSource();
        AudioClip clip = GetClip(name);
        // A missing effect clip is skipped without an error.
        if (clip != null)
        {
            sound.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// 换背景音乐，第二背景音乐停掉
    /// </summary>
    public void ChangeBGM(string name)
    {
        CheckSource();
        // Stopping the layered track first means it never plays on after the main track changes.
        secbgm.Stop();
        // A missing file leaves bgm.clip null.
        bgm.clip = GetClip(name);
        bgm.Play();
    }

    /// <summary>
    /// 换第二背景音乐(战斗开打时的循环)
    /// </summary>
    public void ChangeSecBGM(string name)
    {
        CheckSource();
        secbgm.clip = GetClip(name);
        secbgm.Play();
    }

    public void StopBGM()
    {
        CheckSource();
        bgm.Stop();
        secbgm.Stop();
    }
}
