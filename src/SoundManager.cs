/*
 * Keeps one persistent audio player across scenes and plays every clip through a single
 * AudioSource. Awake keeps the first instance and destroys any later duplicate, so a scene that
 * contains its own copy does not replace the original. PlaySound layers one-shot effects over the
 * clip that PlayMusic set, and the pause, resume and stop methods act on that same source.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioClip instantiateClip;
    public AudioClip evolutionClip;
	public AudioClip newHeroClip;
    public AudioClip hitButton;
    public AudioClip getRubyClip;
    public AudioClip levelUpClip;
    public AudioClip guardianCallClip;
    public AudioClip guardianCallResultClip;
    public AudioClip slimeDungeonBgm;
    public AudioClip bossDefenseBgm;
    public AudioClip godBattleBgm;
    public AudioClip pvpLoungeBgm;

    public AudioClip attackCuteClip;
    public AudioClip damageClip;
    public AudioClip destroyClip;
    public AudioClip dragonClip;
    public AudioClip dragonFireClip;
	public AudioClip coinSoundClip;
	public AudioClip rubySoundClip;
	public AudioClip summonRareHero;

    public AudioClip[] mainBgmClip;
    private AudioSource audioSource;


    private void Awake()
    {
        if (Instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }


	void Start()
	{
		// Cached in Start, so the play and control methods need Start to have run first.
		audioSource = GetComponent<AudioSource>();
	}

    public void PlaySound(AudioClip sound)
    {
        // PlayOneShot leaves the clip set by PlayMusic in place, so effects play on top of the
        // music.
        audioSource.PlayOneShot(sound);
    }

    public void PlayMusic(AudioClip music, bool loop = true)
    {
        // Replaces the current music clip and restarts playback, looping by default.
        audioSource.clip = music;
        audioSource.loop = loop;
        audioSource.Play();
    }

    public void PauseMusic()
    {
        audioSource.Pause();
    }

    public void ResumeMusic()
    {
        audioSource.UnPause();
    }

    public void Stop()
    {
        audioSource.Stop();
    }

    public void ToggleMute()
    {
    }
}
