/*
 * Runs the start menu: it seeds the Music preference on first launch, shows it on a toggle button,
 * and offers play, share, rate and quit. The 1 or 0 it writes under Music is what GameManager,
 * MusicManager and this class read to set their volumes. Play waits for the click clip before
 * loading build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HomeManager : MonoBehaviour
{
    AudioSource ClickSound;
    
    int FirstRun;
    public Image MusicButton;
    public Sprite MusicOn, MusicOff;
    string subject = "knife Hit";
    string body = "https://play.google.com/store/apps/details?id=com.example.dressupgame";
    void Start()
    {
        ClickSound = GetComponent<AudioSource>();
        FirstRun = PlayerPrefs.GetInt("First");
        // GetInt returns 0 for a missing key, so a fresh install takes this branch once and starts
        // with music on; setting First to 1 keeps it from running again.
        if (FirstRun == 0)
        {
            PlayerPrefs.SetInt("Music", 1);
            PlayerPrefs.SetInt("First", 1);
        }

        if (PlayerPrefs.GetInt("Music") == 1)
        {
            MusicButton.sprite = MusicOn;
        }
        else
        {
            MusicButton.sprite = MusicOff;
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
        // Re-read every frame so a toggle from OnMusic changes the click volume at once, 1 for
        // full and 0 for silent.
        ClickSound.volume = PlayerPrefs.GetInt("Music");

    }
    public void OnPlay()
    {
        ClickSound.Play();

        Invoke("PlayWait", ClickSound.clip.length);
    }
    void PlayWait()
    {
        Application.LoadLevel(1);
    }
    public void OnShare()
    {
        ShareBtnClick();
        ClickSound.Play();
    }
    public void ShareBtnClick()
    {
        // Builds an Android ACTION_SEND intent carrying plain text with the subject and body
        // fields, then starts it from Unity's current activity through the Java bridge.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        currentActivity.Call("startActivity", intentObject);

        Debug.Log("sharebutton click");

    }
    public void OnRate()
    {
        Application.OpenURL("market://details?id=com.example.dressupgame");
        ClickSound.Play();
    }
    public void OnMusic()
    {
        ClickSound.Play();
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            PlayerPrefs.SetInt("Music", 0);
            MusicButton.sprite = MusicOff;
        }
        else
        {
            PlayerPrefs.SetInt("Music", 1);
            MusicButton.sprite = MusicOn;
        }
    }
}
