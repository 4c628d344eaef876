// Stand-in for the Facebook SDK (a sign-in service): the account that the next login gets is set
// by the host (`fb ID FIRST_NAME [FRIEND_ID:NAME ...]`, or `fb cancel`); the Graph API answers
// /me, /me/friends and the profile picture from that account, shaped as the Graph API shapes them.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET
    }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; internal set; }
        public string TokenString { get; internal set; }
    }

    internal class Result : IGraphResult, ILoginResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
        public Texture2D Texture { get; set; }
    }

    /// <summary>
    /// A Facebook account as the host describes it.
    /// </summary>
    public class FacebookAccount
    {
        public string id;
        public string firstName;
        public List<KeyValuePair<string, string>> friends = new List<KeyValuePair<string, string>>();
    }

    public static class FB
    {
        /// <summary>
        /// The account the next login gets; null makes the next login cancelled.
        /// </summary>
        public static FacebookAccount nextAccount;
        private static FacebookAccount account;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return account != null; }
        }

        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        /// <summary>
        /// The permissions are ignored here, unlike the Facebook SDK, which asks the user to grant
        /// them.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Result result = new Result();
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                result.Error = "Network unreachable";
            }
            else if (nextAccount == null)
            {
                result.Cancelled = true;
            }
            else
            {
                account = nextAccount;
                AccessToken.CurrentAccessToken = new AccessToken { UserId = account.id, TokenString = "token-" + account.id };
                Debug.Log("Facebook: logged in as " + account.firstName + " (" + account.id + ")");
            }
            callback(result);
        }

        public static void LogOut()
        {
            account = null;
            AccessToken.CurrentAccessToken = null;
        }

        /// <summary>
        /// Answers "/me", "/me/friends" and "/ID/picture" (the picture as a texture).
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            Result result = new Result();
            string path = query.Split('?')[0];
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                result.Error = "Network unreachable";
            }
            else if (account == null)
            {
                result.Error = "An active access token must be used to query information about the current user.";
            }
            else if (path == "/me")
            {
                result.RawResult = JsonSerializer.Serialize(new Dictionary<string, string> { { "first_name", account.firstName }, { "id", account.id } });
            }
            else if (path == "/me/friends")
            {
                List<Dictionary<string, string>> data = new List<Dictionary<string, string>>();
                foreach (KeyValuePair<string, string> friend in account.friends)
                {
                    data.Add(new Dictionary<string, string> { { "name", friend.Value }, { "id", friend.Key } });
                }
                result.RawResult = JsonSerializer.Serialize(new Dictionary<string, object> { { "data", data } });
            }
            else if (path.EndsWith("/picture"))
            {
                // The picture is a blank 128 by 128 texture, whereas the Graph API returns the
                // user's actual profile image.
                result.Texture = new Texture2D(128, 128);
                result.Texture.name = "picture " + path.Split('/')[1].Replace("me", account.id);
                result.RawResult = "";
            }
            else
            {
                result.Error = "Unknown path components: " + path;
            }
            callback(result);
        }

        /// <summary>
        /// Only logs the link, whereas the Facebook SDK opens a share dialog.
        /// </summary>
        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null)
        {
            Debug.Log("Facebook: share " + contentURL + " \"" + contentTitle + "\"");
        }
    }
}

namespace Facebook.MiniJSON
{
    /// <summary>
    /// Hands on to System.Text.Json: objects come back as dictionaries, arrays as lists, numbers as
    /// longs or doubles.
    /// </summary>
    public static class Json
    {
        public static object Deserialize(string json)
        {
            // A null string throws here, whereas Facebook's MiniJSON returns null for it.
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return Convert(document.RootElement);
            }
        }

        private static object Convert(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> obj = new Dictionary<string, object>();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        obj[property.Name] = Convert(property.Value);
                    }
                    return obj;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        list.Add(Convert(item));
                    }
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    long whole;
                    return element.TryGetInt64(out whole) ? (object)whole : element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
