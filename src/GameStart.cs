using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameStart : MonoBehaviour
{
    public string levelToLoad = "LevelSelection";
    public GameObject VolumeButton;
    public Sprite VolumeOn;
    public Sprite VolumeOff;
    public AudioClip Sound_Touch;//Sound On Touch

    private bool VolumeTrig;

    // Use this for initialization
    void Start()
    {
        // A paused scene (timeScale 0) can lead back here, so time is reset to normal speed on
        // entering the menu.
        Time.timeScale = 1f;

        // Follows the listener, so a menu reached muted unmutes on the first toggle.
        VolumeTrig = AudioListener.volume > 0f;
    }


    //PlaySound On Touch
    public void PlaySound()
    {
        GlobalAudioPlayer.audioPlayer.playSFX("ButtonSound");
    }

    // Update is called once per frame
    void Update()
    {
        // GetKeyDown fires once a press, so holding the key runs Exit once.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Exit();
        }
    }

    public void PlayLevel()
    {
        PlaySound();
        // The ad call does not block; the scene loads at once without waiting for the video to
        // finish.
        ConsoliAds.Instance.ShowRewardedVideo(0);
        PlayerPrefs.SetInt("GunIndex", 2);
        SceneManager.LoadScene(levelToLoad);
    }

    public void Rate()
    {
        PlaySound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.craft.zombies");
    }

    public void More()
    {
        PlaySound();
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

    public void Exit()
    {
        PlaySound();
        ConsoliAds.Instance.ShowInterstitial(3);
        Application.Quit();
    }

    public void Volume_Button()
    {
        PlaySound();
        // Flip first, so true means the new state is on.
        VolumeTrig = !VolumeTrig;
        if (VolumeTrig)
        {
            AudioListener.volume = 1.0f;
            VolumeButton.GetComponent<Image>().sprite = VolumeOn;
        }
        else
        {
            AudioListener.volume = 0.0f;
            VolumeButton.GetComponent<Image>().sprite = VolumeOff;
        }
    }
}
