/*
 * Plays game audio through three AudioSource components that Awake adds to this GameObject: one
 * for cell clicks, one for buttons and one looping source for background music. The static
 * Instance points at the most recently awakened copy. PlayMusic does nothing while sound is off,
 * and setting IsPlaySound back to true restarts the background track straight away.
 */
using UnityEngine;


public class MusicManager : MonoBehaviour
{
    public static MusicManager Instance;

    AudioSource cellSource;
    AudioSource btnSource;
    AudioSource bgmSourcel;
    bool isPlaySound = true;

    public bool IsPlaySound
    {
        get
        {
            return isPlaySound;
        }

        // The setter touches all three sources, so it must not run before Awake has created them.
        // Switching off stops every source, while switching on only restarts the background track.
        set
        {
            isPlaySound = value;
            if (!isPlaySound)
            {
                cellSource.Stop();
                btnSource.Stop();
                bgmSourcel.Stop();
            }
            else
            {
                PlayMusic(SoundType.SoundType_bgm);
            }
        }
    }

    private void Awake()
    {
        Instance = this;
        cellSource = gameObject.AddComponent<AudioSource>();
        btnSource = gameObject.AddComponent<AudioSource>();
        bgmSourcel = gameObject.AddComponent<AudioSource>();
        bgmSourcel.loop = true;
    }

    public void PlayMusic(SoundType type)
    {
        if (!isPlaySound)
        {
            return;
        }
        switch (type)
        {
            case SoundType.SoundType_cell:
                {
                    // The clip is loaded from a Resources path on each call and replaces whatever
                    // the cell source held, so a new click restarts the sound from the beginning.
                    AudioClip _clip = Resources.Load<AudioClip>("sound/click");
                    cellSource.clip = _clip;
                    cellSource.Play();
                }
                break;
            case SoundType.SoundType_btn:
                break;
            case SoundType.SoundType_refresh:
                break;
            case SoundType.SoundType_bgm:
                {
                    // The isPlaying check stops repeated requests from restarting a track that is
                    // already running, for example when sound is switched on while music plays.
                    if (!bgmSourcel.isPlaying)
                    {
                        AudioClip _clip = Resources.Load<AudioClip>("sound/bgm_1");
                        bgmSourcel.clip = _clip;
                        bgmSourcel.Play();
                    }
                }
                break;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
