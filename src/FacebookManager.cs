/*
 * Keeps the Facebook session objects: the SDK is initialized if needed, and the first instance,
 * stored as THIS, survives scene loads. After a login, UserProfileImage asks the Graph API for the
 * player's picture and the friend list. The friend list is parsed into user_Friends, with one
 * FriendAvatar child per friend that fills its Image when its own picture request returns.
 * ClearFriends empties both lists and destroys the avatars, and runs before each new list is
 * stored. Share posts shareUrl with shareTitle.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Facebook session: the player's picture and the friends, kept across scene loads.
/// </summary>
public class FacebookManager : MonoBehaviour
{
    public static FacebookManager THIS;
    public Sprite userProfile_pic;
    public List<object> user_Friends = new List<object>();
    public List<FriendAvatar> listfrinds = new List<FriendAvatar>();
    public string shareUrl = "https://example.com/";
    public string shareTitle = "";

    void Awake()
    {
        // Only the first instance becomes THIS and is kept across scene loads; a later one leaves
        // THIS unchanged.
        if (THIS == null)
        {
            THIS = this;
            DontDestroyOnLoad(gameObject);
        }
        if (!FB.IsInitialized)
        {
            FB.Init();
        }
    }

    /// <summary>
    /// After a login: loads the player's picture and the friends with theirs.
    /// </summary>
    public void UserProfileImage()
    {
        FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, result =>
        {
            if (string.IsNullOrEmpty(result.Error) && result.Texture != null)
            {
                userProfile_pic = ToSprite(result.Texture);
            }
        });
        FB.API("/me/friends", HttpMethod.GET, FriendsCallBack);
    }

    private void FriendsCallBack(IGraphResult result)
    {
        if (!string.IsNullOrEmpty(result.Error))
        {
            return;
        }
        ClearFriends();
        // The raw Graph answer is parsed with MiniJSON; its data array holds one dictionary per
        // friend, read below by its id.
        Dictionary<string, object> answer = (Dictionary<string, object>)Facebook.MiniJSON.Json.Deserialize(result.RawResult);
        user_Friends.AddRange((List<object>)answer["data"]);
        foreach (Dictionary<string, object> friend in user_Friends)
        {
            FriendAvatar avatar = new GameObject("Friend " + friend["id"]).AddComponent<FriendAvatar>();
            avatar.transform.SetParent(transform);
            avatar.fId = (string)friend["id"];
            avatar.image = avatar.gameObject.AddComponent<Image>();
            // Each picture request captures its own avatar, so the sprite lands on the right Image
            // whenever the answer comes.
            FB.API("/" + avatar.fId + "/picture?type=square&height=128&width=128", HttpMethod.GET, picture =>
            {
                if (string.IsNullOrEmpty(picture.Error) && picture.Texture != null)
                {
                    avatar.image.sprite = ToSprite(picture.Texture);
                }
            });
            listfrinds.Add(avatar);
        }
        if (SocialController.Instance != null)
        {
            SocialController.Instance.Friends = user_Friends;
        }
    }

    private static Sprite ToSprite(Texture2D texture)
    {
        // A zero pivot puts the sprite's origin at its lower left corner.
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
        sprite.name = texture.name;
        return sprite;
    }

    public void ClearFriends()
    {
        user_Friends.Clear();
        foreach (FriendAvatar avatar in listfrinds)
        {
            if (avatar != null)
            {
                Destroy(avatar.gameObject);
            }
        }
        listfrinds.Clear();
    }

    public void Share()
    {
        FB.ShareLink(new Uri(shareUrl), shareTitle);
    }
}
