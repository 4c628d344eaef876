using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ParticleSystem))]
public class ThunderEffect : MonoBehaviour
{
    void OnEnable()
    {
        // Called by name, so renaming StartThander silently stops it. Fires after 2 s, then every
        // 2 s. A timer left from an earlier enable is cancelled first.
        this.CancelInvoke("StartThander");
        this.InvokeRepeating("StartThander", 2f, 2f);
    }

    void StartThander()
    {
        gameObject.GetComponent<ParticleSystem>().Play(true);
        // An unset Sound key reads 0 and mutes.
        if (PlayerPrefs.GetInt("Sound") != 0 && gameObject.GetComponent<AudioSource>() != null)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            gameObject.GetComponent<AudioSource>().Play();
        }
        else if (gameObject.GetComponent<AudioSource>() != null)
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
        }
    }

}
