/*
 * Shows a horizontal leaderboard strip for the level stored under OpenLevel. When logged in and
 * online, a coroutine asks Parse for the five best FBUserScore rows of the player and friends on
 * that level, then waits frame by frame. It lays out one entry per row through BoardData, which
 * shares slotIndex to place them. With no entry, or offline on the current unlocked level,
 * CreateUserOnBoard shows one local entry instead. OnDisable destroys every tracked entry, so each
 * enable starts empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Facebook.Unity;
using Parse;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class LeadboardManager : MonoBehaviour
{
    public static LeadboardManager Instance;
    public GameObject playerIconPrefab, fb_Button;
    public GameObject container;
    private List<LeadboardObject> playerIconsList = new List<LeadboardObject> ();
    private Vector2 leftPosition = new Vector2 (-250, 17);
    private float width = 160;
    private int slotIndex;

    void Awake() {
      Instance = this;
    }
    /// <summary>
    /// Offline, the panel image stays hidden and nothing is built.
    /// </summary>
    void OnEnable() {
        if(fb_Button.gameObject != null)
        fb_Button.gameObject.SetActive(false);

      if (Application.internetReachability != NetworkReachability.NotReachable) {
        ShowLeaderBoard();
      } else {
        GetComponent<Image>().enabled = false;
      }
    }

    void OnDisable() {
	    foreach (LeadboardObject a in playerIconsList) {
	      if (a != null) {
	        Destroy(a.gameObject);
	      }
	    }
	    playerIconsList.Clear();
	}

    public void ShowLeaderBoard()
    {
        GetComponent<Image>().enabled = false;
        if (FB.IsLoggedIn)
        {
	      if (Application.internetReachability != NetworkReachability.NotReachable) {
	        StartCoroutine (GetFriendsLeaderBoard (PlayerPrefs.GetInt ("OpenLevel")));
	      } else if(PlayerPrefs.GetInt ("CurrentUnlockedLevel") == PlayerPrefs.GetInt ("OpenLevel")){
	      	print("Here");
	        CreateUserOnBoard(PlayerPrefs.GetInt ("OpenLevel"));
	        GetComponent<Image>().enabled = true;
	        GetComponent<Animation>().Play();
	      }

        }
        else if (FB.IsInitialized)
        {
	        if (fb_Button.gameObject != null)
	          fb_Button.gameObject.SetActive(true);
        }
    }

    public IEnumerator GetFriendsLeaderBoard(int level)
    {
        // Without friends the query is skipped, and the fallback below shows the local entry.
        if (SocialController.Instance.Friends != null && SocialController.Instance.Friends.Count > 0)
        {
	        List<string> friendIds = new List<string>();
	        List<Score> FriendsData = new List<Score>();

	        foreach (Dictionary<string, object> friendDesc in SocialController.Instance.Friends)
	        {
	            friendIds.Add((string)friendDesc["id"]);
	        }
	        if (friendIds.Any())
	        {
	            // The own id and then every friend id are joined as a regex alternation, e.g. 111,
	            // 222, 333 gives "111|222|333", so fbID matches any of them.
	            string regexp = AccessToken.CurrentAccessToken.UserId;
	            for (int i = 0; i < friendIds.Count; i++)
	            {
	                regexp += "|";
	                regexp += friendIds[i];
	            }

	            ParseQuery<ParseObject> queryFriends = ParseObject.GetQuery ("FBUserScore")
	              .Include ("userid")
	              .OrderByDescending ("score")
	              .WhereMatches ("fbID", regexp)
	              .WhereEqualTo ("level", level)
		              .Limit (5);
	            // slotIndex also gives the place shown, so it restarts at zero for each load.
	            slotIndex = 0;

	            var task = queryFriends.FindAsync().ContinueWith(t =>
	            {
					IEnumerable<ParseObject> results = t.Result;
					foreach(ParseObject ob in results)
					{
	                    Score friend_data = new Score();
						var user = ob.Get<ParseUser>("userid");
						friend_data.playername = user["displayname"].ToString();
						friend_data.userid = user.ObjectId;
						friend_data.score = ob.Get<int>("score");
	                    friend_data.fbID = ob.Get<string>("fbID");

	                    FriendsData.Add(friend_data);
	                }
	            });
	            // Yields one frame at a time until the Parse task finishes, and FriendsData is
	            // read only after that.
	            while (!task.IsCompleted)
	            {
	                yield return null;
	            }

	            if (task.IsCompleted)
	            {
	                foreach (Score sData in FriendsData)
	                {
	                    BoardData (sData.playername, sData.score.ToString (), sData.fbID);
	                }

	                // Hidden zero-score entries still count as children here.
	                if (container.transform.childCount > 0)
	                {
	                  GetComponent<Image>().enabled = true;
	                  GetComponent<Animation>().Play();
	                }
	            }
	        }
        }

	    // Reached with no friends, no matching rows or no entries added, so the player's local
	    // score is shown alone.
	    if (container.transform.childCount <= 0)
		{
			print("Hereasdasd");
		    CreateUserOnBoard(level);
		    GetComponent<Image>().enabled = true;
	  		GetComponent<Animation>().Play();
		}
    }

    /// <summary>
    /// Adds one entry at the next slot. x = -250 + 160 * slotIndex, so the third entry
    /// (slotIndex 2) sits at x = 70, y = 17.
    /// </summary>
    public void BoardData(string uname = "", string uscore = "", string fbUserId = "")
    {
        GameObject playerIcon = Instantiate(playerIconPrefab);
        LeadboardObject leadboardObject = playerIcon.GetComponent<LeadboardObject>();
        

        playerIconsList.Add(leadboardObject);
        leadboardObject.score.text = uscore;
        leadboardObject.playerName.text = uname;
        leadboardObject.place.text = (slotIndex + 1).ToString();

        // The own entry uses the profile picture, and a friend takes the avatar with a matching
        // fId, the last match winning. With no match the prefab sprite stays.
        if (fbUserId == AccessToken.CurrentAccessToken.UserId)
        {
            
            leadboardObject.icon.sprite = FacebookManager.THIS.userProfile_pic;
        }
        else
            foreach (FriendAvatar fr in FacebookManager.THIS.listfrinds)
            {
                if (fbUserId == fr.fId)
                {
                    leadboardObject.icon.sprite = fr.image.sprite;
                }
            }

        playerIcon.transform.SetParent(container.transform);
        playerIcon.transform.localScale = Vector3.one;
        playerIcon.GetComponent<RectTransform>().anchoredPosition = leftPosition + Vector2.right * (width * slotIndex);

        // A friend whose score text is "0" is hidden, and slotIndex ends unchanged, so the next
        // entry takes the same position and place. For example, scores 120, 0, 90 show places 1
        // and 2 at x = -250 and x = -90.
        if (fbUserId != AccessToken.CurrentAccessToken.UserId && uscore == "0")
        {
            playerIcon.SetActive(false);
            slotIndex--;
        }
        slotIndex++;
    }

	/// <summary>
	/// Adds a single "You" entry with the locally stored score for the level and place 1. It keeps
	/// the prefab's own anchored position and does not advance slotIndex.
	/// </summary>
	public void CreateUserOnBoard(int level)
    {
        GameObject playerIcon = Instantiate(playerIconPrefab);
        LeadboardObject leadboardObject = playerIcon.GetComponent<LeadboardObject>();

        playerIconsList.Add(leadboardObject);
        leadboardObject.score.text = PlayerPrefs.GetInt("Score" + level).ToString();
        leadboardObject.playerName.text = "You";
        leadboardObject.place.text = "1";
        if (FacebookManager.THIS.userProfile_pic != null)
        {
            leadboardObject.icon.sprite = FacebookManager.THIS.userProfile_pic;
        }

        playerIcon.transform.SetParent(container.transform);
        playerIcon.transform.localScale = Vector3.one;
    }
}
