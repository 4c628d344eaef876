/*
 * Links a Facebook login to a Parse user and keeps the player's progress on the Parse server in
 * step with the local PlayerPrefs values. On a fresh login, LoginCallBack starts ParseLogin, which
 * logs into Parse and asks the Graph API for the profile. SaveUserProfile then creates the
 * playerdata and levelsReward rows if they are missing, and InitUserData runs ParseLSInit: fetch
 * user data, fetch level stars, merge them once, then place friends on the map. A session that has
 * already merged only fetches user data and map data at Awake. Each coroutine waits on its Parse
 * task by yielding every frame until the task completes, and results pass through the static
 * UserData dictionaries, FriendsMapData and the hit counters.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;
using Parse;
using Facebook.Unity;
using TheNextFlow.UnityPlugins;
using I2.Loc;
using JsonFx.Json;
using UnityEngine.UI;

/// <summary>
/// Instance keeps the first component that wakes; a later copy still runs the rest of Awake and its
/// own coroutines.
/// </summary>
public class SocialController : MonoBehaviour {

	public static SocialController Instance;
    /// <summary>
    /// Each entry must be a dictionary with a string "id", because GetMapData casts every entry
    /// that way while building the friend query.
    /// </summary>
    public List<object> Friends = new List<object> ();
    public GameObject friendAvatar_;
	public GameObject mapFriendsParent;
	/// <summary>
	/// Static so other code can read friend positions without this instance; GetMapData clears and
	/// refills it, and LoadAgain clears it.
	/// </summary>
	public static Dictionary<int, FriendsOnMap> FriendsMapData = new Dictionary<int, FriendsOnMap>();
	public GameObject messageBTn;
	public Text serverLoadingStatus;
	public Dictionary<string, int> userDatavalues;
	Dictionary<string, object> init_otherData = new Dictionary<string, object>();
	/// <summary>
	/// Booster counts as decimal strings, used when a new playerdata row is created; they stay null
	/// until getDataFromUser runs after a successful ParseLogin.
	/// </summary>
	string bombValue;
	string extraMovesValue;
	string extraTimeValue;
	string shovelValue;
	string colorful_bombValue;
	string energyValue;
	string stripesValue;
	int gems; 
	int lifes;
	int userLevel;
	int tickets;
	/// <summary>
	/// serverHits counts score uploads started by SaveScore; completedHits counts levels finished
	/// or skipped and is passed to SendSplitData, and ParseLogin resets it to 0.
	/// </summary>
	public static int serverHits = 0;
	public static int completedHits = 0;


	/// <summary>
	/// A missing key gives an empty string and a stored null gives null; a value that is present
	/// but not a string, such as a nested object, makes the cast throw.
	/// </summary>
	string getDataValueForKey(Dictionary<string, object> dict, string key)
	{
		object fetchvalue;
		if (dict.TryGetValue(key, out fetchvalue)) 
		{ 
			return (string) fetchvalue;
		} 
		return string.Empty;
	}
		

	/// <summary>
	/// A missing OnfirstLogin reads as 0, so a first login runs the full Parse login behind the
	/// loading screen; otherwise only user and map data are fetched. When logged out, the message
	/// button appears only if the network is reachable and the SDK is initialised.
	/// </summary>
	void Awake()
	{
		if (Instance == null) {
			Instance = this;
		}
		messageBTn.SetActive (false);
		serverLoadingStatus.text = string.Empty;
		if (FB.IsLoggedIn)
		{
			Friends = FacebookManager.THIS.user_Friends;

			if (PlayerPrefs.GetInt ("OnfirstLogin") == 0) {
				CanvasGlobalMenu.Instance.loading.SetActive (true);
				StartCoroutine (ParseLogin ());
			} else {
				StartCoroutine (FB_Init_ParseLSInit ());
			}
			if (MainMenuScript.Instance.fb_Button.activeSelf) {
				MainMenuScript.Instance.fb_Button.SetActive (false);
			}

		}
		else
		{
			if (Application.internetReachability !=  NetworkReachability.NotReachable && FB.IsInitialized) {
				messageBTn.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Each key is the enum name, since BoostType.Bomb + "" gives "Bomb", and a missing key reads
	/// as 0, which is stored as "0".
	/// </summary>
	void getDataFromUser()
	{
		bombValue = PlayerPrefs.GetInt (BoostType.Bomb+"").ToString();
		extraMovesValue = PlayerPrefs.GetInt (BoostType.ExtraMoves+"").ToString();
		extraTimeValue = PlayerPrefs.GetInt (BoostType.ExtraTime+"").ToString();
		shovelValue = PlayerPrefs.GetInt (BoostType.Shovel+"").ToString();
		colorful_bombValue = PlayerPrefs.GetInt (BoostType.Colorful_bomb+"").ToString();
		energyValue = PlayerPrefs.GetInt (BoostType.Energy+"").ToString();
		stripesValue = PlayerPrefs.GetInt (BoostType.Stripes+"").ToString();
	}


	/// <summary>
	/// Refresh path for a session that has already merged once: it loads server data and friends
	/// but skips level stars and the merge.
	/// </summary>
	IEnumerator FB_Init_ParseLSInit()
	{
		yield return StartCoroutine (GetUserData ());
		yield return StartCoroutine (GetMapData ());
	}

	public void FbMapButton_OnAge()
	{

	}

	/// <summary>
	/// Offline, only the no-internet alert is shown and nothing is cleared; online, the logout runs
	/// only after the Logout button is confirmed.
	/// </summary>
	public void FBLogout()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			MobileNativePopups.OpenAlertDialog(ScriptLocalization.NETWORK__, ScriptLocalization.No_Internet_Access, ScriptLocalization.OK, ()=> {
				Debug.Log("OK was pressed");
			});
		} else {
			MobileNativePopups.OpenAlertDialog("FACEBOOK","Are you sure ?\nGame Progress will lost\nLogin again for your progress.","Logout","Cancel",
				()=> {
					Debug.Log("Logout was pressed");
					serverLoadingStatus.text = string.Empty;
					CanvasGlobalMenu.Instance.loading.SetActive(true);
					StartCoroutine(LoadAgain());
				},()=> {
					Debug.Log("Cancel was pressed");
				});
		}
	}
	/// <summary>
	/// The six kept settings are read before DeleteAll and written back after it, and the active
	/// scene is then reloaded so its components start from the reset data.
	/// </summary>
	IEnumerator LoadAgain()
	{
		yield return new WaitForSeconds (0.2f);
		int music = PlayerPrefs.GetInt ("Music");
		int sound = PlayerPrefs.GetInt ("Sound");
		int googleLogin = PlayerPrefs.GetInt ("GoogleLogin", 0);
		int noads = PlayerPrefs.GetInt ("DisableAds", 0);
		int currentTheme = PlayerPrefs.GetInt ("GameTheme");
		int currentSpots = PlayerPrefs.GetInt ("GameSpots");

		Friends.Clear ();
		SocialController.FriendsMapData.Clear ();
		FacebookManager.THIS.ClearFriends ();
		FB.LogOut ();
		ParseUser.LogOutAsync ();
		// DeleteAll also removes OnfirstLogin, FBUserID, ParseNewUpdatedFlag_1 and every
		// LevelParseStatus_ key, so the next login merges server data again and every level score
		// is sent again.
		PlayerPrefs.DeleteAll ();


		// DataReset runs on empty preferences, and the saved settings are restored after it.
		InitScript.Instance.DataReset ();

		PlayerPrefs.SetInt ("Music", music);
		PlayerPrefs.SetInt ("Sound", sound);
		PlayerPrefs.SetInt ("GoogleLogin", googleLogin);
		PlayerPrefs.SetInt ("DisableAds", noads);
		PlayerPrefs.SetInt ("GameTheme", currentTheme);
		PlayerPrefs.SetInt ("GameSpots", currentSpots);
		serverLoadingStatus.text = string.Empty;

		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}
	/// <summary>
	/// Failure handler for the login and sync steps: it undoes both logins, redraws the map for a
	/// logged-out player and hides the loading screen.
	/// </summary>
	void ConnectionFailedToParse()
	{
		// The logout and alert happen only during a first-login sync, and once. After that a
		// failed request leaves the session logged in.
		if (PlayerPrefs.GetInt ("OnfirstLogin") == 0 && FB.IsLoggedIn) {
			FacebookManager.THIS.ClearFriends ();
			FB.LogOut ();
			ParseUser.LogOutAsync ();
			LevelMapDisplayer.instance.UpdateMap ();
			MobileNativePopups.OpenAlertDialog(ScriptLocalization.NETWORK__, ScriptLocalization.No_Internet_Access, ScriptLocalization.OK, ()=> {
				Debug.Log("OK was pressed");
			});
			CanvasGlobalMenu.Instance.loading.SetActive (false);
		}
	}


	/// <summary>
	/// Requests profile, email and friends read permissions, and the result arrives in
	/// LoginCallBack; nothing happens when already logged in.
	/// </summary>
	public void LoginToFacebook()
	{
		if (!FB.IsLoggedIn) 
		{
			List<string> listPermissions = new List<string>() {"public_profile","email","user_friends"};
			FB.LogInWithReadPermissions (listPermissions, LoginCallBack);
		}
	}

	/// <summary>
	/// An error or a cancel only hides the loading screen; only a successful result hides the login
	/// buttons and starts ParseLogin.
	/// </summary>
	protected void LoginCallBack(IResult result)
	{
		if (!string.IsNullOrEmpty (result.Error)) {
			CanvasGlobalMenu.Instance.loading.SetActive (false);
			return;
		} 

		if (result != null && !result.Cancelled) {
			FacebookManager.THIS.UserProfileImage ();
			CanvasGlobalMenu.Instance.loading.SetActive (true);
			messageBTn.SetActive (false);
			if (MainMenuScript.Instance != null) {
				MainMenuScript.Instance.fb_Button.SetActive (false);
			}
			if (CanvasGlobalMenu.Instance.facebookInfo.activeSelf) {
				CanvasGlobalMenu.Instance.facebookInfo.SetActive (false);
			}
			// CanvasGlobal is looked up by name on each call, and the leaderboard button is hidden
			// only while its MenuPlay child is active.
			if (GameObject.Find ("CanvasGlobal").transform.Find ("MenuPlay").gameObject.activeSelf) {
				LeadboardManager.Instance.fb_Button.SetActive (false);
			}
			StartCoroutine (ParseLogin ());
		} else {
			CanvasGlobalMenu.Instance.loading.SetActive (false);
		}
	}

	/// <summary>
	/// Exchanges the Facebook token for a Parse session, polling each frame. On success it resets
	/// completedHits, snapshots boosters, stores the Facebook ID if none is stored, and requests
	/// first_name and id, which continue in FBAPICallBack. When Facebook is logged out it does
	/// nothing.
	/// </summary>
	IEnumerator ParseLogin()
	{
		if (FB.IsLoggedIn)
		{
			var aToken = AccessToken.CurrentAccessToken;
			// The third argument is the token's expiry date, given here as the current time.
			var loginTask= ParseFacebookUtils.LogInAsync(aToken.UserId,aToken.TokenString,DateTime.Now);
			// The loop also exits when the network drops, leaving the task unfinished; that is
			// handled as a failure.
			while(!loginTask.IsCompleted && Application.internetReachability != NetworkReachability.NotReachable){
				yield return null;
			}
			if (loginTask.IsFaulted || loginTask.IsCanceled || !loginTask.IsCompleted) {
				Debug.Log (" FB Login Failed");
				// loginTask.Exception is null when the task was canceled or is unfinished, and only
				// a ParseException has a code.
				foreach (Exception error in loginTask.Exception?.InnerExceptions ?? Enumerable.Empty<Exception> ()) {
					ParseException parseException = error as ParseException;
					Debug.Log ("ParseLogin: Erroe Message " + error.Message);
					Debug.Log ("ParseLogin: Erroe code " + parseException?.Code);
				}
				ConnectionFailedToParse ();
			} else {
				completedHits = 0;
				getDataFromUser (); 
				// An ID that is already stored is left as is, even one from another account;
				// InitUserData compares it with the current token and resets local data on a
				// mismatch.
				if (!PlayerPrefs.HasKey ("FBUserID") || PlayerPrefs.GetString ("FBUserID") == null) {
					PlayerPrefs.SetString ("FBUserID", AccessToken.CurrentAccessToken.UserId);
				} 
				FB.API ("/me?fields=first_name,id", HttpMethod.GET, FBAPICallBack);
			}
		}
	}

	/// <summary>
	/// Builds the profile to save from the Graph reply. Only first_name and id are requested, so
	/// gender and birthday come back empty and are removed, and location is absent; for a reply
	/// with id "1" and first_name "X", the saved profile holds facebookId, name and pictureURL.
	/// </summary>
	private void FBAPICallBack (IGraphResult result)
	{
		if (!string.IsNullOrEmpty (result.Error)) {
			ConnectionFailedToParse ();
			return;
		} 
		// A reply with no error and an empty body ends the sync here, and the loading screen set
		// by LoginCallBack stays up.
		if (!string.IsNullOrEmpty (result.RawResult)) {
			var graphProfile = Facebook.MiniJSON.Json.Deserialize (result.RawResult) as Dictionary<string, object>;
			var profile = new Dictionary<string, string> ();
			profile ["facebookId"] = getDataValueForKey (graphProfile, "id");
			profile ["name"] = getDataValueForKey (graphProfile, "first_name");
			{
				object location;
				if (graphProfile.TryGetValue ("location", out location)) {
					// A location entry must be a nested object with a string name, or these casts
					// throw.
					profile ["location"] = (string)((Dictionary<string, object>)location) ["name"];
				}
			}
			profile ["gender"] = getDataValueForKey (graphProfile, "gender");
			profile ["birthday"] = getDataValueForKey (graphProfile, "birthday");

			// The picture link is built only from a non-empty ID.
			if (profile ["facebookId"] != string.Empty) {
				profile ["pictureURL"] = "https://graph.facebook.com/" + profile ["facebookId"] + "/picture?type=large&return_ssl_resources=1";
			}
		
			// The keys are gathered into a list first because a dictionary cannot be changed while
			// it is being enumerated.
			var emptyKeys = (from pair in profile where string.IsNullOrEmpty (pair.Value) select pair.Key).ToList ();

			foreach (var key in emptyKeys) {
				profile.Remove (key);
			}
			Instance.serverLoadingStatus.GetComponent<Localize>().SetTerm("UserCreated");
			StartCoroutine (SaveUserProfile (profile));

			if (MainMenuScript.Instance.fb_Button.activeSelf) {
				MainMenuScript.Instance.fb_Button.SetActive (false);
			}
		} 
	}

	/// <summary>
	/// Stores the profile on the Parse user, then makes sure the player has a playerdata row and a
	/// levelsReward row, creating each only when its query finds none, and then hands over to
	/// InitUserData. A faulted or cancelled query, a profile key that is not dirty, or no network
	/// all lead to ConnectionFailedToParse.
	/// </summary>
	IEnumerator SaveUserProfile(Dictionary<string, string> profile)
	{
		// Save the data to Parse by getting the current user and setting the profile
		var user = ParseUser.CurrentUser;
		user["profile"] = profile; // These come from your Facebook Graph API request.
		if (user.IsKeyDirty("profile") && Application.internetReachability != NetworkReachability.NotReachable)
		{
			user["displayname"] = profile["name"];
			// The user save is started without waiting, and the row query below runs at once.
			user.SaveAsync();

			ParseQuery<ParseObject> scores = ParseObject.GetQuery ("playerdata")
				.WhereEqualTo ("userid", ParseUser.CurrentUser);
			// The continuation reads t.Result, so a failed query rethrows inside it and the
			// returned task faults, which is what the IsFaulted checks below see. The new row's
			// SaveAsync is not awaited, so success here means only that the query finished.
			var submitscore = scores.FindAsync().ContinueWith(t =>
				{
					var listData = t.Result;
					// An existing row is left as it is, so a returning player's server values are
					// kept; only a missing row is filled from the local snapshot.
					if (listData.ToList().Count == 0)
					{
						ParseObject newparseobject = new ParseObject ("playerdata");
						newparseobject ["Boost_" + (int)BoostType.Bomb] = bombValue;
						newparseobject ["Boost_" + (int)BoostType.ExtraMoves] = extraMovesValue;
						newparseobject ["Boost_" + (int)BoostType.ExtraTime] = extraTimeValue;
						newparseobject ["Boost_" + (int)BoostType.Shovel] = shovelValue;
						newparseobject ["Boost_" + (int)BoostType.Colorful_bomb] = colorful_bombValue;
						newparseobject ["Boost_" + (int)BoostType.Energy] = energyValue;
						newparseobject ["Boost_" + (int)BoostType.Stripes] = stripesValue;
						newparseobject ["Gems_"] = InitScript.Gems.ToString();
						newparseobject ["Lifes_"] = InitScript.lifes.ToString();
						newparseobject ["Tickets_"] = InitScript.Tickets.ToString();
						newparseobject ["UserLevels_"] = InitScript.userLevel.ToString();
						newparseobject ["AdditionalData"] = InitScript.otherData;
						// fbid is the field GetMapData matches friends against, while userid is
						// the pointer the other queries filter on.
						newparseobject ["fbid"] = AccessToken.CurrentAccessToken.UserId;
						newparseobject ["userid"] = ParseUser.CurrentUser;
						newparseobject.SaveAsync ();

					}

				});

			while (submitscore.IsCompleted == false)
			{
				yield return null;
			}
			// Reachability is checked again after the wait; if the network dropped, neither branch
			// runs, so the failure handler is not called and InitUserData does not run.
			if (submitscore.IsCompletedSuccessfully && Application.internetReachability != NetworkReachability.NotReachable)
			{
				ParseQuery<ParseObject> levelsRewardQuery = ParseObject.GetQuery ("levelsReward")
					.WhereEqualTo ("userid", ParseUser.CurrentUser);
				var levelsRewardTask = levelsRewardQuery.FindAsync().ContinueWith(t =>
					{
						var listData = t.Result;
						if (listData.ToList().Count == 0)
						{
							ParseObject newparseobject = new ParseObject ("levelsReward");
							newparseobject ["level_Reward"] = InitScript.Instance.levelRewards;
							newparseobject ["fbid"] = AccessToken.CurrentAccessToken.UserId;
							newparseobject ["userid"] = ParseUser.CurrentUser;
							newparseobject.SaveAsync ();

						}

					});

				while (levelsRewardTask.IsCompleted == false)
				{
					yield return null;
				}

				if (levelsRewardTask.IsCompletedSuccessfully) {
					Instance.serverLoadingStatus.GetComponent<Localize> ().SetTerm ("Savinggamedata");
					InitUserData ();
				} else if (levelsRewardTask.IsCanceled || levelsRewardTask.IsFaulted) {
					ConnectionFailedToParse ();
				}
			}
			else if(submitscore.IsFaulted || submitscore.IsCanceled){
				ConnectionFailedToParse ();
			}
		} else 
		{
			ConnectionFailedToParse ();
		}
	} 

	/// <summary>
	/// When the stored Facebook ID differs from the current token's, local data is reset before the
	/// new ID is stored, so progress is not carried from one account to another.
	/// </summary>
	void InitUserData()
	{
		if (PlayerPrefs.GetString ("FBUserID") != AccessToken.CurrentAccessToken.UserId) {
			InitScript.Instance.DataReset ();
			PlayerPrefs.SetString ("FBUserID", AccessToken.CurrentAccessToken.UserId);
		}
		UserUpdatedData.Instance.UpdateDataOnFbLogin ();
		StartCoroutine (ParseLSInit ());
	}

	/// <summary>
	/// The order matters: Merge_ServerData reads the dictionaries that GetUserData and
	/// GetUserLevelStars fill, and GetMapData runs last to update the map.
	/// </summary>
	IEnumerator ParseLSInit()
	{
		yield return StartCoroutine (GetUserData ());
		yield return StartCoroutine (GetUserLevelStars ());
		yield return StartCoroutine (Merge_ServerData ());
		yield return StartCoroutine (GetMapData ());

	}


	IEnumerator Merge_ServerData()
	{

		// Server data is merged only on the first login after a logout or a fresh install. The
		// flag is then set so later sessions keep their local values. A fetch that failed before
		// this has already logged the session out, so nothing is merged. On any other path the
		// failure handler runs, and it does nothing once the flag is 1 or the session is out.
		if (PlayerPrefs.GetInt ("OnfirstLogin") == 0 && Application.internetReachability != NetworkReachability.NotReachable && FB.IsLoggedIn) {
			// Both calls read the shared UserData dictionaries filled by the fetches just before.
			UserUpdatedData.Instance.GetBoosterdataFromServer (UserData.boosters, UserData.leveRewards, UserData.otherdata_Server);
			UserUpdatedData.Instance.GetLeveldataFromServer (UserData.levelStars, UserData.levelScores);
			PlayerPrefs.SetInt ("OnfirstLogin",1);
		} 
		else {
			ConnectionFailedToParse ();
		}
		yield return null;
	}

	/// <summary>
	/// Builds one regular expression from the player's own ID and every friend ID, fetches the
	/// playerdata rows whose fbid matches, and records each friend's level and avatar sprite. The
	/// map, boost icons, leaderboard and map scrolling are refreshed afterwards, whether or not the
	/// friend query ran or succeeded.
	/// </summary>
	IEnumerator GetMapData()
	{
        if (Friends != null)
		{
            if (Friends.Count > 0) {
                List<string> friendIds = new List<string>();
                FriendsMapData.Clear();
                foreach (Dictionary<string, object> friend in Friends) {
                    friendIds.Add((string)friend["id"]);
				}
                if (friendIds.Any()) {
                    // Example: own ID 1 and friend IDs 2 and 3 give the pattern "1|2|3".
                    string regexp = AccessToken.CurrentAccessToken.UserId;
                    for (int i = 0; i < friendIds.Count; i++) {
                        regexp += "|";
                        regexp += friendIds[i];
					}
					ParseQuery<ParseObject> queryFriends = ParseObject.GetQuery("playerdata").WhereMatches("fbid", regexp, "");
                    Task task = queryFriends.FindAsync().ContinueWith(t => {
						var data = t.Result;
						foreach (ParseObject user in data) {
							FriendsOnMap friend = new FriendsOnMap();
							// UserLevels_ is stored as a string and parsed here; a non-numeric
							// value throws inside the continuation, and the remaining rows are not
							// read.
							friend.level = int.Parse(user.Get<string>("UserLevels_"));
							friend.fbID = user.Get<string>("fbid");
							// The player's own row matches the pattern but is skipped here.
							if (friend.fbID != AccessToken.CurrentAccessToken.UserId) {
								foreach (FriendAvatar avatar in FacebookManager.THIS.listfrinds) {
									if (friend.fbID == avatar.fId) {
										friend.userImage = avatar.image.sprite;
									}
								}
								// Keyed by level, so when two friends are on the same level only
								// the later row stays.
								SocialController.FriendsMapData[friend.level] = friend;
							}
						}
					});
                    while (task.IsCompleted == false) {
                        yield return null;
                    }
                    if (task.IsCompleted) {
                        Debug.Log(" Friends : task.IsCompleted \n Friends Count - " + SocialController.FriendsMapData.Count);
                    }
                }
            }
		}
        // While levelsUpdateding is true, this step skips the map redraw and leaves the loading
        // screen shown.
        if (UserUpdatedData.levelsUpdateding == false) { 
			LevelMapDisplayer.instance.UpdateMap();
			CanvasGlobalMenu.Instance.loading.SetActive(false);
			if (CanvasGlobalMenu.Instance != null && CanvasGlobalMenu.Instance.menuPlay.activeSelf) {
				foreach (BoostIcon bi in CanvasGlobalMenu.Instance.menuPlay.GetComponentsInChildren<BoostIcon>()) {
					bi.RefreshWhenLogin();
				}
			}
		}
		// AdditionalData is sent once per install: the flag is set before the send, and DeleteAll
		// at logout removes it, so the send repeats after a new login.
		if (!PlayerPrefs.HasKey("ParseNewUpdatedFlag_1"))
		{
			PlayerPrefs.SetString("ParseNewUpdatedFlag_1", "DataSend");
			Instance.SendUserOtherData("AdditionalData", InitScript.otherData);
		}
		TestGPGMenu.Instance.UnlockOnStart ();
		if (CanvasGlobalMenu.Instance.menuPlay.activeSelf) {
			LeadboardManager.Instance.ShowLeaderBoard ();
		}

		// After a game over, map scrolling is turned on only if no child of canvasGlobal is
		// active; a single active menu turns it off.
		if (LevelManager.Instance.gameStatus == GameState.GameOver) {
			InitScript.mapScrolling = true;
			foreach (Transform menu in InitScript.canvasGlobal) {
				if (menu.gameObject.activeSelf == true) {
					InitScript.mapScrolling = false;
				}
			}
		}
	}
		
	/// <summary>
	/// Sets one field on each playerdata row of the current user and writes nothing when there is
	/// no row. For UserLevels_ it writes only when the local unlocked level is above the stored
	/// one: local 12 against stored "10" writes, local 10 against "12" does not. The comparison
	/// uses CurrentUnlockedLevel, not the value argument.
	/// </summary>
	IEnumerator saveUserData(string key, string value)
	{
		ParseQuery<ParseObject> scores = ParseObject.GetQuery ("playerdata")
			.WhereEqualTo ("userid", ParseUser.CurrentUser);
		// This also overwrites the static InitScript.userLevel from PlayerPrefs.
		InitScript.userLevel = PlayerPrefs.GetInt ("CurrentUnlockedLevel");

		int serverLevel = 0;

		var submitscore = scores.FindAsync().ContinueWith(t =>
			{
				foreach (ParseObject parseobject in t.Result.ToList())
				{
					if (key == "UserLevels_")
					{
						serverLevel = int.Parse (parseobject.Get<string> ("UserLevels_"));
						if (InitScript.userLevel > serverLevel) 
						{
							parseobject [key] = value;
							parseobject.SaveAsync ();
						}
					}
					else
					{
						parseobject [key] = value;
						parseobject.SaveAsync ();
					}
				} 
			});

		while (submitscore.IsCompleted == false)
		{
			yield return null;
		}

	}

	/// <summary>
	/// Updates key on each existing levelsReward row; with no row it creates one from
	/// InitScript.Instance.levelRewards and does not use key or value.
	/// </summary>
	IEnumerator saveLevelsRewardData(string key, string value)
	{
		ParseQuery<ParseObject> scores = ParseObject.GetQuery ("levelsReward")
			.WhereEqualTo ("userid", ParseUser.CurrentUser);

		var submitscore = scores.FindAsync().ContinueWith(t =>
			{
				var listData = t.Result;
				if (listData.ToList().Count > 0)
				{
					foreach (ParseObject parseobject in t.Result.ToList())
					{
						parseobject [key] = value;
						parseobject.SaveAsync ();
					}
				}else if(listData.ToList().Count == 0){
					ParseObject newparseobject = new ParseObject ("levelsReward");
					newparseobject ["level_Reward"] = InitScript.Instance.levelRewards;
					newparseobject ["fbid"] = AccessToken.CurrentAccessToken.UserId;
					newparseobject ["userid"] = ParseUser.CurrentUser;
					newparseobject.SaveAsync ();

				}
			});

		while (submitscore.IsCompleted == false)
		{
			yield return null;
		}

	}
		

	/// <summary>
	/// Works like saveUserData, but a missing playerdata row is created, and that row takes its
	/// fields from the booster snapshot and InitScript rather than from the value argument.
	/// </summary>
	IEnumerator saveUserDataInGame(string key, string value)
	{
		ParseQuery<ParseObject> scores = ParseObject.GetQuery ("playerdata")
			.WhereEqualTo ("userid", ParseUser.CurrentUser);
		InitScript.userLevel = PlayerPrefs.GetInt ("CurrentUnlockedLevel");
		int serverLevel = 0;

		var submitscore = scores.FindAsync().ContinueWith(t =>
			{
				if (t.Result.ToList ().Count > 0)
				{
					foreach (ParseObject parseobject in t.Result.ToList())
					{
						if (key == "UserLevels_")
						{
							serverLevel = int.Parse (parseobject.Get<string> ("UserLevels_"));
							if (InitScript.userLevel > serverLevel) 
							{
								parseobject [key] = value;
								parseobject.SaveAsync ();
							}
						}
						else
						{
							parseobject [key] = value;
							parseobject.SaveAsync ();
						}
					}
				}else{
					ParseObject newparseobject = new ParseObject ("playerdata");
					newparseobject ["Boost_" + (int)BoostType.Bomb] = bombValue;
					newparseobject ["Boost_" + (int)BoostType.ExtraMoves] = extraMovesValue;
					newparseobject ["Boost_" + (int)BoostType.ExtraTime] = extraTimeValue;
					newparseobject ["Boost_" + (int)BoostType.Shovel] = shovelValue;
					newparseobject ["Boost_" + (int)BoostType.Colorful_bomb] = colorful_bombValue;
					newparseobject ["Boost_" + (int)BoostType.Energy] = energyValue;
					newparseobject ["Boost_" + (int)BoostType.Stripes] = stripesValue;
					newparseobject ["Gems_"] = InitScript.Gems.ToString();
					newparseobject ["Lifes_"] = InitScript.lifes.ToString();
					newparseobject ["Tickets_"] = InitScript.Tickets.ToString();
					newparseobject ["UserLevels_"] = InitScript.userLevel.ToString();
					newparseobject ["AdditionalData"] = InitScript.otherData;
					newparseobject ["fbid"] = AccessToken.CurrentAccessToken.UserId;
					newparseobject ["userid"] = ParseUser.CurrentUser;
					newparseobject.SaveAsync ();

				}
			});

		while (submitscore.IsCompleted == false)
		{
			yield return null;
		}

	}

	/// <summary>
	/// Object-valued form with no level check: it sets key on every existing row, or creates a full
	/// row as saveUserDataInGame does.
	/// </summary>
	IEnumerator SaveUserOtherData(string key, object value)
	{
		ParseQuery<ParseObject> scores = ParseObject.GetQuery ("playerdata")
			.WhereEqualTo ("userid", ParseUser.CurrentUser);
		var submitscore = scores.FindAsync().ContinueWith(t =>
			{
				if (t.Result.ToList().Count > 0)
				{
					foreach (ParseObject parseobject in t.Result.ToList())
					{
						parseobject [key] = value;
						parseobject.SaveAsync ();
					}
				}else{
					ParseObject newparseobject = new ParseObject ("playerdata");
					newparseobject ["Boost_" + (int)BoostType.Bomb] = bombValue;
					newparseobject ["Boost_" + (int)BoostType.ExtraMoves] = extraMovesValue;
					newparseobject ["Boost_" + (int)BoostType.ExtraTime] = extraTimeValue;
					newparseobject ["Boost_" + (int)BoostType.Shovel] = shovelValue;
					newparseobject ["Boost_" + (int)BoostType.Colorful_bomb] = colorful_bombValue;
					newparseobject ["Boost_" + (int)BoostType.Energy] = energyValue;
					newparseobject ["Boost_" + (int)BoostType.Stripes] = stripesValue;
					newparseobject ["Gems_"] = InitScript.Gems.ToString();
					newparseobject ["Lifes_"] = InitScript.lifes.ToString();
					newparseobject ["Tickets_"] = InitScript.Tickets.ToString();
					newparseobject ["UserLevels_"] = InitScript.userLevel.ToString();
					newparseobject ["AdditionalData"] = InitScript.otherData;
					newparseobject ["fbid"] = AccessToken.CurrentAccessToken.UserId;
					newparseobject ["userid"] = ParseUser.CurrentUser;
					newparseobject.SaveAsync ();

				}
			});

		while (submitscore.IsCompleted == false)
		{
			yield return null;
		}
	}


	/// <summary>
	/// Sends a level result once per level. A level whose LevelParseStatus_ flag is 1 only advances
	/// completedHits; otherwise the stored score is replaced only by a higher one, together with
	/// its stars, so a stored 500 and a new 450 keep 500. Every path except the logged-out one
	/// reports completedHits to SendSplitData.
	/// </summary>
	IEnumerator SaveScore(int level,int score, int stars){
		if (FB.IsLoggedIn != true) 
		{
			// Yielding a bool makes Unity wait one frame, and then the coroutine ends without
			// sending anything.
			yield return false;
		} 
        else if (PlayerPrefs.GetInt("LevelParseStatus_" + level, 0) == 0)
        {
			// The loading screen is forced on only during the first-login sync.
			if (CanvasGlobalMenu.Instance.loading.activeSelf == false && PlayerPrefs.GetInt ("OnfirstLogin") == 0) {
				CanvasGlobalMenu.Instance.loading.SetActive(true);
			}
            serverHits++;
			ParseQuery<ParseObject> scores = ParseObject.GetQuery ("FBUserScore")
				.WhereEqualTo ("userid", ParseUser.CurrentUser).WhereEqualTo("level", level);
			int oldscore = 0;
			var submitscore = scores.FindAsync().ContinueWith(t =>
				{   
					var listScore = t.Result;
					if (listScore.ToList().Count > 0) 
					{
						foreach (ParseObject parseobject in listScore) 
						{
                            oldscore = parseobject.Get<int>("score");
							if (score > oldscore) {
								parseobject ["score"] = score;
								parseobject ["stars"] = stars;
								parseobject.SaveAsync ();
							}
						}
					} else {
						ParseObject newparseobject = new ParseObject ("FBUserScore");
						newparseobject ["userid"] = ParseUser.CurrentUser;
						newparseobject ["score"] = score;
                        newparseobject["level"] = level;
						newparseobject ["stars"] = stars;
						newparseobject ["fbID"] = AccessToken.CurrentAccessToken.UserId;
						newparseobject.SaveAsync ();
					}
				});

			while (submitscore.IsCompleted == false) {
				yield return null;
			}
			if (submitscore.IsCompleted) {
                // A failed query stores 0, so the level is sent again on the next call; a stored 1
                // means the query finished, not that the save it started did.
                PlayerPrefs.SetInt("LevelParseStatus_" + level, submitscore.IsCompletedSuccessfully ? 1 : 0);
                completedHits++;
                UserUpdatedData.Instance.SendSplitData(completedHits);
            }
        }
        else {
            completedHits++;
            UserUpdatedData.Instance.SendSplitData(completedHits);
        }
	}

    /// <summary>
    /// Same upload as SaveScore, without the loading screen and the hit counters; only a successful
    /// query marks the level as sent.
    /// </summary>
    IEnumerator SaveScoreOnWin(int level, int score, int stars)
    {
        if (FB.IsLoggedIn != true)
        {
            yield return false;
        }
        else if (PlayerPrefs.GetInt("LevelParseStatus_" + level, 0) == 0)
        {
        ParseQuery<ParseObject> scores = ParseObject.GetQuery("FBUserScore")
            .WhereEqualTo("userid", ParseUser.CurrentUser).WhereEqualTo("level", level);
        int oldscore = 0; 
        var submitscore = scores.FindAsync().ContinueWith(t =>
        {
            var listScore = t.Result;
            if (listScore.ToList().Count > 0)
            {
                foreach (ParseObject parseobject in listScore)
                {
					oldscore = parseobject.Get<int>("score");
                    if (score > oldscore)
                    {
                        parseobject["score"] = score;
                        parseobject["stars"] = stars;
                        parseobject.SaveAsync();
                    }
                }
            }
            else
            {
                ParseObject newparseobject = new ParseObject("FBUserScore");
                newparseobject["userid"] = ParseUser.CurrentUser;
                newparseobject["score"] = score;
                newparseobject["level"] = level;
                newparseobject["stars"] = stars;
                newparseobject["fbID"] = AccessToken.CurrentAccessToken.UserId;
                newparseobject.SaveAsync();
            }
        });

        while (submitscore.IsCompleted == false)
        {
            yield return null;
        }
        if (submitscore.IsCompletedSuccessfully) {
		        PlayerPrefs.SetInt ("LevelParseStatus_" + level, 1);
            }
        }
    }

	/// <summary>
	/// Copies the first playerdata row into UserData.boosters and otherdata_Server, then the first
	/// levelsReward row into leveRewards, using local levelRewards when there is no such row. With
	/// no playerdata row, boosters stays empty. Success in both queries leads to
	/// UpdateDataOnFbLogin; a fault or cancel in either leads to ConnectionFailedToParse.
	/// </summary>
	IEnumerator GetUserData()
	{
		UserData.boosters = new Dictionary<string, string> ();
		ParseQuery<ParseObject> scores = ParseObject.GetQuery ("playerdata")
			.WhereEqualTo ("userid", ParseUser.CurrentUser);


		var submitscore = scores.FindAsync().ContinueWith(t =>
			{
				if (t.Result.ToList ().Count > 0)
				{
					UserData.boosters.Clear ();
                    UserData.otherdata_Server.Clear();
					ParseObject parseobject = t.Result.FirstOrDefault ();
					// Get<string> needs every field to exist as a string; a row without one throws
					// and faults the task.
					UserData.boosters.Add ("Boost_0", parseobject.Get<string> ("Boost_0"));
					UserData.boosters.Add ("Boost_1", parseobject.Get<string> ("Boost_1"));
					UserData.boosters.Add ("Boost_2", parseobject.Get<string> ("Boost_2"));
					UserData.boosters.Add ("Boost_3", parseobject.Get<string> ("Boost_3"));
					UserData.boosters.Add ("Boost_4", parseobject.Get<string> ("Boost_4"));
					UserData.boosters.Add ("Boost_5", parseobject.Get<string> ("Boost_5"));
					UserData.boosters.Add ("Boost_6", parseobject.Get<string> ("Boost_6"));
					UserData.boosters.Add ("Gems_", parseobject.Get<string> ("Gems_"));
					UserData.boosters.Add ("Lifes_", parseobject.Get<string> ("Lifes_"));
					UserData.boosters.Add ("Tickets_", parseobject.Get<string> ("Tickets_"));
					UserData.boosters.Add ("UserLevels_", parseobject.Get<string> ("UserLevels_"));
					// The row's AdditionalData replaces the shared otherdata_Server object rather
					// than filling the one just cleared.
					UserData.otherdata_Server = parseobject.Get<Dictionary<string,object>> ("AdditionalData");
				}

			});

		while (submitscore.IsCompleted == false)
		{
			yield return null;
		}
		if (submitscore.IsCompletedSuccessfully) {
			ParseQuery<ParseObject> levelsRewardQuery = ParseObject.GetQuery ("levelsReward")
				.WhereEqualTo ("userid", ParseUser.CurrentUser);

			var levelsRewardTask = levelsRewardQuery.FindAsync().ContinueWith(t => {
				var listData = t.Result;
				if (listData.ToList().Count > 0)
				{
					UserData.leveRewards.Clear ();
					ParseObject parseobject = t.Result.FirstOrDefault ();
					UserData.leveRewards.Add ("level_Reward", parseobject.Get<string> ("level_Reward"));
				}else if(listData.ToList().Count == 0){
					UserData.leveRewards.Clear ();
					UserData.leveRewards.Add ("level_Reward", InitScript.Instance.levelRewards);
				}
			});
			while (levelsRewardTask.IsCompleted == false)
			{
				yield return null;
			}
			if (levelsRewardTask.IsCompletedSuccessfully) {
				UserUpdatedData.Instance.UpdateDataOnFbLogin ();
			} else if (levelsRewardTask.IsFaulted || levelsRewardTask.IsCanceled) {
				ConnectionFailedToParse ();
			}
		} else if(submitscore.IsFaulted || submitscore.IsCanceled){
			ConnectionFailedToParse ();
		}
	}


	/// <summary>
	/// Reads the player's score rows sorted by level, up to totalLevelsNum rows, into levelStars
	/// and levelScores. Because the rows are sorted, comparing each row with the previous one drops
	/// duplicates: for levels 1, 2, 2, 3 only the first level-2 row is kept. recentLevel starts at
	/// 0, so a level-0 row is skipped too.
	/// </summary>
	public IEnumerator GetUserLevelStars()
	{
		ParseQuery<ParseObject> scores = ParseObject.GetQuery ("FBUserScore")
			.WhereEqualTo ("userid", ParseUser.CurrentUser).OrderBy ("level").Limit (InitScript.Instance.totalLevelsNum);

		var levelStarsTask = scores.FindAsync ().ContinueWith (t => {
			UserData.levelStars.Clear ();
			UserData.levelScores.Clear ();
			int recentLevel = 0;

			foreach (ParseObject parseobject in t.Result.ToList ()) 
			{
				if (recentLevel != int.Parse (parseobject ["level"].ToString ())) 
				{
					UserData.levelStars.Add (int.Parse (parseobject ["level"].ToString ()), int.Parse (parseobject ["stars"].ToString ()));
					UserData.levelScores.Add (int.Parse (parseobject ["level"].ToString ()), int.Parse (parseobject ["score"].ToString ()));
				}
				recentLevel = int.Parse (parseobject ["level"].ToString ());
			}
		});

		while(levelStarsTask.IsCompleted == false)
		{
			yield return null;
		}
		if (levelStarsTask.IsCompletedSuccessfully) {
			Instance.serverLoadingStatus.GetComponent<Localize>().SetTerm("levelsdata");
		}else if(levelStarsTask.IsCanceled || levelStarsTask.IsFaulted){
			ConnectionFailedToParse ();
		}

	}

	/// <summary>
	/// No login check here, because SaveScore makes that check itself.
	/// </summary>
	public void SendUserLevelData(int level, int score, int stars)
	{
		StartCoroutine (SaveScore(level, score, stars));
	}

    public void SendUserLevelDatanWin(int level, int score, int stars)
    {
        StartCoroutine (SaveScoreOnWin(level, score, stars));
    }

	/// <summary>
	/// This sender and the ones below do nothing while Facebook is logged out.
	/// </summary>
	public void SendUserBoostData(string key, string value)
	{
		if (FB.IsLoggedIn) {
			StartCoroutine (saveUserData (key, value));
		}
	}

	public void SendUserBoostDataInGame(string key, string value)
	{
		if (FB.IsLoggedIn) {
			StartCoroutine (saveUserDataInGame (key, value));
		}
	}

	public void SendUserOtherData(string key, object value)
	{
		if (FB.IsLoggedIn) {
			StartCoroutine (SaveUserOtherData (key, value));
		}
	}
	public void SendLevelsRewardData(string key, string value)
	{
		if (FB.IsLoggedIn) {
			StartCoroutine (saveLevelsRewardData (key, value));
		}
	}

}
