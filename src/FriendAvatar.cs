using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A Facebook friend's picture, by the friend's id.
/// </summary>
public class FriendAvatar : MonoBehaviour
{
    public string fId;
    public Image image;
}
