/*
 * Registers the last instance whose Awake ran in the static Instance, so other scripts can reach
 * its fb_Button.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour
{
    public static MainMenuScript Instance;
    public GameObject fb_Button;

    void Awake()
    {
        Instance = this;
    }
}
