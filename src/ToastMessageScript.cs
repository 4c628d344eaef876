using UnityEngine;

/// <summary>
/// Shows a device toast; here the toast is a line of the log.
/// </summary>
public class ToastMessageScript : MonoBehaviour
{
    public static ToastMessageScript Instance;

    void Awake()
    {
        Instance = this;
    }

    public void showToastOnUiThread(string message)
    {
        Debug.Log("Toast: " + message);
    }
}
