using UnityEngine;

/// <summary>
/// Sits on a menu and closes it.
/// </summary>
public class AnimationManager : MonoBehaviour
{
    public void CloseMenu()
    {
        gameObject.SetActive(false);
    }
}
