using UnityEngine;

/// <summary>
/// Plays the scene's sound effects by clip name on this object's AudioSource.
/// </summary>
public class GlobalAudioPlayer : MonoBehaviour
{
    public static GlobalAudioPlayer audioPlayer;
    public AudioClip[] clips;

    void Awake()
    {
        audioPlayer = this;
    }

    public void playSFX(string name)
    {
        foreach (AudioClip clip in clips)
        {
            if (clip.name == name)
            {
                GetComponent<AudioSource>().PlayOneShot(clip);
            }
        }
    }
}
