using UnityEngine;
using UnityEngine.UI;
using Parse;
using Ad;
using DarkTonic.MasterAudio;
using I2.Loc;
using PELSARA;
using UnityEngine.Purchasing;

public class Offlineleadboard : MonoBehaviour
{
    Text label;
    void OnEnable()
    {
        label = transform.Find("Slot").Find("Score").GetComponent<Text>(); // As we use the same scroll menu for or levels we have to dont duplicate trigger use OnEnable for this type of scroll levle menu.
        // Reads the key "Score" plus the open level number, e.g. "Score5"; a missing key shows 0.
        label.text = "" + PlayerPrefs.GetInt("Score" + PlayerPrefs.GetInt("OpenLevel"));
    }
    void OnDisable()
    {
        label.text = string.Empty;
    }
}
