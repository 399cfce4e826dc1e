/*
 * Drives one level button on the selection screen, whose GameObject name is its level number.
 * Start fills it from LevelManger.ins through InitializeLevel, InitializeIcons or both, depending
 * on the zigzag and icons flags. Play stores that number as CurrentLevel, which Game's Awake
 * reads, and loads the Loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Levels : MonoBehaviour
{
    public bool Unlock = false;
    public Button btn;
    public Text LevelNo;
    public GameObject[] Stars;
    public GameObject CurrentLevel, LockIcon;

    void Start()
    {
        // Resets the global time scale, which a paused game scene may have left slowed.
        Time.timeScale = 1;
        if (LevelManger.ins.zigzag)
        {
            InitializeLevel();
        }
        if (LevelManger.ins.icons)
        {
            InitializeIcons();
        }
    }

    public void InitializeIcons()
    {
        LevelNo.text = gameObject.name;
        // The name must parse as an integer; a button named 4 reads index 3 of icon, Stars and
        // Levels.
        int currentLevel = int.Parse(gameObject.name);
        btn.image.sprite = LevelManger.ins.icon[currentLevel - 1];
        int starsActive = LevelManger.ins.Stars[currentLevel - 1];
        Unlock = LevelManger.ins.Levels[currentLevel - 1];
        if (Unlock)
        {
            LockIcon.SetActive(false);
            btn.interactable = true;
            LevelNo.gameObject.SetActive(true);
        }
        // The current level shows its marker without stars; every other level lights starsActive
        // stars, which must not exceed Stars.Length.
        if (LevelManger.ins.currentLevel == currentLevel)
        {
            CurrentLevel.SetActive(true);
        }
        if (LevelManger.ins.currentLevel != currentLevel)
        {
            for (int i = 0; i < starsActive; i++)
            {
                Stars[i].SetActive(true);
            }
        }
    }
    //Method to play the level
    public void Play()
    {
        int currentLevel = int.Parse(gameObject.name);
        PlayerPrefs.SetInt("CurrentLevel", currentLevel);
        PlayerPrefs.SetInt("Complete", currentLevel);
       
        SceneManager.LoadScene("Loading");
    }

    public void InitializeLevel()
    {
        LevelNo.text = gameObject.name;
        // Same steps as InitializeIcons except that the button sprite is left as it is.
        int currentLevel = int.Parse(gameObject.name);
        int starsActive = LevelManger.ins.Stars[currentLevel - 1];
        Unlock = LevelManger.ins.Levels[currentLevel - 1];
        if (Unlock)
        {
            LockIcon.SetActive(false);
            btn.interactable = true;
            LevelNo.gameObject.SetActive(true);
        }
        if (LevelManger.ins.currentLevel == currentLevel)
        {
            CurrentLevel.SetActive(true);
        }
        if (LevelManger.ins.currentLevel != currentLevel)
        {
            for (int i = 0; i < starsActive; i++)
            {
                Stars[i].SetActive(true);
            }
        }
    }
}
