using UnityEngine;

/// <summary>
/// Level progress for the level-select tiles and the level scene. Level 1 is always unlocked; level N
/// is unlocked when PlayerPrefs "Level<N>" is 1, and its earned stars are in "Stars<N>".
/// </summary>
public class LevelManger : MonoBehaviour
{
    public static LevelManger ins;

    public bool zigzag, icons;
    public Sprite[] icon;
    public bool[] Levels;
    public int[] Stars;
    public int currentLevel;

    void Awake()
    {
        ins = this;
        for (int i = 0; i < Levels.Length; i++)
        {
            Levels[i] = i == 0 || PlayerPrefs.GetInt("Level" + (i + 1)) == 1;
            Stars[i] = PlayerPrefs.GetInt("Stars" + (i + 1));
            // The current level is the highest unlocked one.
            if (Levels[i])
            {
                currentLevel = i + 1;
            }
        }
    }

    // Saves the stars of the level being played (PlayerPrefs "Complete") and unlocks the next one.
    public void LevelCompleted(int stars)
    {
        int level = PlayerPrefs.GetInt("Complete");
        PlayerPrefs.SetInt("Stars" + level, stars);
        PlayerPrefs.SetInt("Level" + (level + 1), 1);
    }
}
