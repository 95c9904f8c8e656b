using UnityEngine;

/// <summary>
/// Lives on the object named "Audio" and stays across scenes. Music plays on bgm, gameplay
/// effects on sfx and UI clicks on uisfx; bgmoff and sfxoff govern them for every scene.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static bool bgmoff;
    public static bool sfxoff;

    public AudioSource bgm;
    public AudioSource sfx;
    public AudioSource uisfx;
    public AudioClip[] tracks;
    public AudioClip[] effects;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void SetBGM(int i)
    {
        bgm.clip = tracks[i];
        if (!bgmoff)
        {
            bgm.Play();
        }
    }

    public void PlayEffects(string clip)
    {
        Play(sfx, clip);
    }

    public void PlayUIEffect(string clip)
    {
        Play(uisfx, clip);
    }

    void Play(AudioSource source, string clip)
    {
        if (sfxoff)
        {
            return;
        }
        for (int i = 0; i < effects.Length; i++)
        {
            if (effects[i].name == clip)
            {
                source.clip = effects[i];
                source.Play();
            }
        }
    }

    public void TogBGM()
    {
        bgmoff = !bgmoff;
        if (bgmoff)
        {
            bgm.Stop();
        }
        else
        {
            bgm.Play();
        }
    }

    public void TogSFX()
    {
        sfxoff = !sfxoff;
        if (sfxoff)
        {
            sfx.Stop();
            uisfx.Stop();
        }
    }

    /// <summary>
    /// Both off, or both on again when both are already off.
    /// </summary>
    public void TogBoth()
    {
        if (bgmoff && sfxoff)
        {
            TogBGM();
            TogSFX();
        }
        else
        {
            if (!bgmoff)
            {
                TogBGM();
            }
            if (!sfxoff)
            {
                TogSFX();
            }
        }
    }
}
