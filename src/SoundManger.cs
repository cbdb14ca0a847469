/*
 * Plays background music and sound effects through two AudioSources and stores on/off choices in
 * PlayerPrefs. The object survives scene loads. Awake restores volumes from the saved values:
 * music is on only when its value is 0.6 and sounds only when theirs is 1, which is also the
 * default when nothing was saved. A sound that overlaps a playing effect gets a temporary
 * AudioSource.
 */
using UnityEngine;

public class SoundManger : MonoBehaviour
{
    public static SoundManger Instance;
    public float musicVolume = 1;
    public float soundVolume = 1;
    public AudioSource bgAudioSource;
    public AudioSource soundAudioSource;
    public AudioClip[] bgs;
    public AudioClip[] clips;
    void Awake()
    {
        Instance = this;
        // Any saved value other than 0.6 counts as off.
        if (PlayerPrefs.GetFloat ("MusicVolume", 0.6f) == 0.6f)
            musicVolume = 0.6f;
        else
            musicVolume = 0;
        if (PlayerPrefs.GetFloat ("SoundVolume", 1) == 1)
            soundVolume = 1;
        else
            soundVolume = 0;
        DontDestroyOnLoad(this.gameObject);
        bgAudioSource.volume = musicVolume;
        soundAudioSource.volume = soundVolume;
    }

    public void SetUp()
    {
    }
    public bool IsMusicOpen()
    {
        return PlayerPrefs.GetFloat ("MusicVolume", 0.6f) == 0.6f;
    }
    public bool IsSoundOpen()
    {
        return PlayerPrefs.GetFloat ("SoundVolume", 1) == 1;
    }
    public void PlayMenuMusic()
    {
        PlayMusic("loop");
    }
    public void PlayGameMusic()
    {
        // Integer Random.Range excludes the upper bound, so this picks a bgs index from 1 to 5.
        PlayMusic(Random.Range(1, 6));
    }
    public void PlayEatWaterSound()
    {
        // Picks one of clips 5 to 8.
        PlaySound(clips[Random.Range(5, 9)]);
    }
    public void PlayMusic(string audioName)
    {
        // The last clip with a matching name wins. With no match, the current clip restarts.
        foreach (var c in bgs)
        {
            if (c.name == audioName)
            {
                bgAudioSource.clip = c;
            }
        }
        bgAudioSource.Play();
    }

    public void PlayMusic(int index)
    {
        if (index >= 0 && index < bgs.Length)
        {
            bgAudioSource.clip = bgs[index];
        }
        bgAudioSource.Play();
    }

    public void openMusic()
    {
        musicVolume = 0.6f;
        PlayerPrefs.SetFloat("MusicVolume", musicVolume);
        bgAudioSource.volume = musicVolume;
    }

    public void closeMusic()
    {
        musicVolume = 0f;
        PlayerPrefs.SetFloat("MusicVolume", musicVolume);
        bgAudioSource.volume = musicVolume;
    }

    public void openSound()
    {
        soundVolume = 1f;
        PlayerPrefs.SetFloat("SoundVolume", soundVolume);
        soundAudioSource.volume = soundVolume;
    }

    public void closeSound()
    {
        soundVolume = 0f;
        PlayerPrefs.SetFloat("SoundVolume", soundVolume);
        soundAudioSource.volume = soundVolume;
    }

    public void PlaySound(string audioName)
    {
        // Every clip with this name is played.
        foreach (var c in clips)
        {
            if (c.name == audioName)
            {
                PlaySound(c);
            }
        }
    }

    public void PlaySound(int index)
    {
        if (index >= 0 && index < clips.Length)
        {
            PlaySound(clips[index]);
        }
    }

    public void PlaySound(AudioClip clip)
    {
        if (!soundAudioSource.isPlaying)
        {
            soundAudioSource.clip = clip;
            soundAudioSource.Play();
        }
        else
        {
            // The extra source copies the effect volume and is removed once the clip's length has
            // elapsed.
            AudioSource AS = gameObject.AddComponent<AudioSource>();
            AS.playOnAwake = false;
            AS.loop = false;
            AS.volume = soundAudioSource.volume;
            AS.clip = clip;
            AS.Play();
            Destroy(AS,clip.length);        //储存多个音源的问题，播音源即销毁
        }
    }
}
