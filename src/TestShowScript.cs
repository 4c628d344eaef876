/*
 * Whenever the object is enabled, shows four ad counters stored in PlayerPrefs as labelled text;
 * unset keys show 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestShowScript : MonoBehaviour
{
    public Text data;

    void OnEnable()
    {
        data.text = "L - " + PlayerPrefs.GetInt("AdLoadCount") +" :: S - " + PlayerPrefs.GetInt("AdShowCount") + "\n" +
                    "Vl - " + PlayerPrefs.GetInt("VideoAdLoadCount") + " :: Vs - " + PlayerPrefs.GetInt("VideoAdShowCount");
    }

}
