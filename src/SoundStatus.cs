/*
 * Turns the attached AudioSource on or off each time this enables, following the stored Sound
 * preference.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundStatus : MonoBehaviour
{
	void OnEnable () {
		// A missing key reads as 0, so sound starts off.
		if (PlayerPrefs.GetInt ("Sound") != 0)
		{
			gameObject.GetComponent<AudioSource> ().enabled = true;
		}
		else
		{
			gameObject.GetComponent<AudioSource> ().enabled = false;

		}
	}
}
