/*
 * Keeps one background music player alive across scene loads. Awake destroys any later copy. Each
 * frame Update follows the Music preference, starting playback at volume 0.6 when it is 1 and
 * otherwise muting without stopping.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
    public AudioSource musicSource;
    public static MusicManager instance = null;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        musicSource = GetComponent<AudioSource>();
        DontDestroyOnLoad(gameObject);
    }
    // Update is called once per frame
    void Update () {
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            if (musicSource.isPlaying == false)
                musicSource.Play();
     
            musicSource.volume = 0.6f;
        }
        else
        {
            musicSource.volume = 0;
        }
    }
}
