using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundBase : MonoBehaviour
{
    public static SoundBase Instance;
    public AudioClip click;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Plays only while the Sound setting is on; an unset key reads 0 and mutes.
    /// </summary>
    public void PlaySound(AudioClip clip)
    {
        if (PlayerPrefs.GetInt("Sound") != 0)
        {
            GetComponent<AudioSource>().PlayOneShot(clip);
        }
    }
}
