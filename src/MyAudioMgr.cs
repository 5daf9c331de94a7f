using UnityEngine;

/// <summary>
/// Plays the background music and the sound effects of every scene. Clips are loaded from
/// Resources "Sound/BGM/<name>" and "Sound/SFX/<name>"; a missing clip plays nothing.
/// </summary>
public class MyAudioMgr : MonoBehaviour
{
    static MyAudioMgr _Instance = null;

    /// <summary>
    /// The one kept for the whole run; the first use makes it when no scene holds one.
    /// </summary>
    public static MyAudioMgr instance
    {
        get
        {
            if (_Instance == null)
            {
                GameObject _Obj = new GameObject("MyAudioMgr");
                _Instance = _Obj.AddComponent<MyAudioMgr>();
            }
            return _Instance;
        }
    }

    AudioSource _MusicSource;
    AudioSource _SoundSource;
    string _MusicName = string.Empty;

    void Awake()
    {
        if (_Instance != null && _Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        _Instance = this;
        DontDestroyOnLoad(gameObject);

        _MusicSource = gameObject.AddComponent<AudioSource>();
        _MusicSource.loop = true;
        _SoundSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlayMusic(string Name)
    {
        // PlayerPrefs "BGM" and "SFX": 0 or missing means on, 1 means off (ETCMenuUI).
        if (PlayerPrefs.GetInt("BGM") == 1)
        {
            return;
        }

        // The same music keeps playing across scene loads instead of starting over.
        if (_MusicName.Equals(Name))
        {
            return;
        }

        AudioClip _Clip = Resources.Load<AudioClip>("Sound/BGM/" + Name);
        if (_Clip == null)
        {
            return;
        }

        _MusicName = Name;
        _MusicSource.clip = _Clip;
        _MusicSource.Play();
    }

    public void PlaySound(string Name)
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            return;
        }

        AudioClip _Clip = Resources.Load<AudioClip>("Sound/SFX/" + Name);
        if (_Clip == null)
        {
            return;
        }

        _SoundSource.PlayOneShot(_Clip);
    }

    public void SetMusicStop()
    {
        _MusicSource.Stop();
        _MusicName = string.Empty;
    }
}
