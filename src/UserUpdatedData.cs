/*
 * Syncs the player's progress between PlayerPrefs and the server through SocialController. After a
 * Facebook login, UpdateDataOnFbLogin uploads scores and stars for at most the first hundred
 * levels, plus boosters and currencies. SendSplitData uploads each later block of up to a hundred
 * levels, and levelsUpdateding is true while blocks remain. The Get methods write server booster,
 * reward, level, star and score data back into PlayerPrefs and InitScript's statics. UserMaxLevel
 * holds the last server level count and gates the upload.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using UnityEngine.SceneManagement;
using I2.Loc;

public class UserUpdatedData : MonoBehaviour {
	/// <summary>
	/// The last unlocked level count read from the server's UserLevels_ entry. Uploads happen only
	/// when the local count exceeds it, so the starting 1 lets any progress past level 1 upload.
	/// </summary>
	int UserMaxLevel = 1;
	public static bool maxlevelsUpdated=false;
	public static bool levelsUpdateding = false;
	public static UserUpdatedData Instance = null;
	void Awake(){
		Instance = this;
		// Creates the first-login flag as 0 once. GetBoosterdataFromServer restores server values
		// only while the flag is 0.
		if(!PlayerPrefs.HasKey("OnfirstLogin")){
			PlayerPrefs.SetInt ("OnfirstLogin", 0);
		}
	}
	public void UpdateDataOnFbLogin(){
		// Uploads only when online and when the local unlocked level is beyond what the server
		// last reported.
		if(PlayerPrefs.GetInt ("CurrentUnlockedLevel") > UserMaxLevel && Application.internetReachability != NetworkReachability.NotReachable){
			SocialController.Instance.serverLoadingStatus.GetComponent<Localize>().SetTerm("Loadinglevelsdata");
			// Levels below the current unlocked one are sent, e.g. unlocked 40 sends levels 1 to
			// 39. From 100 upward only levels 1 to 100 go now, and the flag marks the rest as
			// pending.
			if (PlayerPrefs.GetInt ("CurrentUnlockedLevel") < 100) {
				for (int i = 1; i < PlayerPrefs.GetInt ("CurrentUnlockedLevel"); i++) {
					SocialController.Instance.SendUserLevelData (i, PlayerPrefs.GetInt ("Score" + i), PlayerPrefs.GetInt (string.Format ("Level.{0:000}.StarsCount", i)));
				}
			} 
			else {
				levelsUpdateding = true;
				for (int i = 1; i < 101; i++) {
					SocialController.Instance.SendUserLevelData (i, PlayerPrefs.GetInt ("Score" + i), PlayerPrefs.GetInt (string.Format ("Level.{0:000}.StarsCount", i)));
				}
				
			}


            SetBoosterdatatoServer();

        }
	}
	/// <summary>
	/// Sends the block after levelNum. When maxLevel is past levelNum + 100 it sends levelNum + 1
	/// to levelNum + 100. Otherwise it sends up to maxLevel - 1, clears levelsUpdateding and hides
	/// the loading overlay. For example, with unlocked 250, block 100 sends 101 to 200, and block
	/// 200 sends 201 to 249 and finishes.
	/// </summary>
	void SplitsNumbers(int levelNum, int maxLevel){
        if (maxLevel<levelNum+101){
            for (int i = levelNum+1; i < maxLevel; i++){
                SocialController.Instance.SendUserLevelData(i, PlayerPrefs.GetInt("Score" + i), PlayerPrefs.GetInt(string.Format("Level.{0:000}.StarsCount", i)));
            }
            levelsUpdateding = false;
            if (CanvasGlobalMenu.Instance.loading.activeSelf)
            {
                CanvasGlobalMenu.Instance.loading.SetActive(false);
            }
        }else{
            for (int i = levelNum+1; i < levelNum+101; i++){
                SocialController.Instance.SendUserLevelData(i, PlayerPrefs.GetInt("Score" + i), PlayerPrefs.GetInt(string.Format("Level.{0:000}.StarsCount", i)));
            }
		}
	}
	public void SendSplitData(int currentUpdatedLevels){
		int MaxLevel = PlayerPrefs.GetInt("CurrentUnlockedLevel");
		// Only multiples of 100 from 100 to 4500 are accepted, each treated as the last level
		// already sent. Any other value does nothing.
		switch(currentUpdatedLevels){
		case 100:
			SplitsNumbers (100,MaxLevel);
			break;
		case 200:
			SplitsNumbers(200,MaxLevel);
			break;
		case 300:
			SplitsNumbers(300,MaxLevel);
			break;
		case 400:
			SplitsNumbers(400,MaxLevel);
			break;
		case 500:
			SplitsNumbers(500,MaxLevel);
			break;
		case 600:
			SplitsNumbers(600,MaxLevel);
			break;
		case 700:
			SplitsNumbers(700,MaxLevel);
			break;
		case 800:
			SplitsNumbers(800,MaxLevel);
			break;
		case 900:
			SplitsNumbers(900,MaxLevel);
			break;
		case 1000:
			SplitsNumbers(1000,MaxLevel);
			break;
		case 1100:
			SplitsNumbers(1100,MaxLevel);
			break;
		case 1200:
			SplitsNumbers(1200,MaxLevel);
			break;
		case 1300:
			SplitsNumbers(1300,MaxLevel);
			break;
		case 1400:
			SplitsNumbers(1400,MaxLevel);
			break;
		case 1500:
			SplitsNumbers(1500,MaxLevel);
			break;
		case 1600:
			SplitsNumbers (1600,MaxLevel);
			break;
		case 1700:
			SplitsNumbers (1700,MaxLevel);
			break;
		case 1800:
			SplitsNumbers (1800,MaxLevel);
			break;
		case 1900:
			SplitsNumbers (1900,MaxLevel);
			break;
		case 2000:
			SplitsNumbers (2000,MaxLevel);
			break;
		case 2100:
			SplitsNumbers (2100,MaxLevel);
			break;
		case 2200:
			SplitsNumbers (2200,MaxLevel);
			break;
		case 2300:
			SplitsNumbers (2300,MaxLevel);
			break;
		case 2400:
			SplitsNumbers (2400,MaxLevel);
			break;
		case 2500:
			SplitsNumbers (2500,MaxLevel);
			break;
		case 2600:
			SplitsNumbers (2600,MaxLevel);
			break;
		case 2700:
			SplitsNumbers (2700,MaxLevel);
			break;
		case 2800:
			SplitsNumbers (2800,MaxLevel);
			break;
		case 2900:
			SplitsNumbers (2900,MaxLevel);
			break;
		case 3000:
			SplitsNumbers (3000,MaxLevel);
			break;
		case 3100:
			SplitsNumbers (3100,MaxLevel);
			break;
		case 3200:
			SplitsNumbers (3200,MaxLevel);
			break;
		case 3300:
			SplitsNumbers (3300,MaxLevel);
			break;
		case 3400:
			SplitsNumbers (3400,MaxLevel);
			break;
		case 3500:
			SplitsNumbers (3500,MaxLevel);
			break;
		case 3600:
			SplitsNumbers (3600,MaxLevel);
			break;
		case 3700:
			SplitsNumbers (3700,MaxLevel);
			break;
		case 3800:
			SplitsNumbers (3800,MaxLevel);
			break;
		case 3900:
			SplitsNumbers (3900,MaxLevel);
			break;
		case 4000:
			SplitsNumbers (4000,MaxLevel);
			break;
		case 4100:
			SplitsNumbers (4100,MaxLevel);
			break;
		case 4200:
			SplitsNumbers (4200,MaxLevel);
			break;
		case 4300:
			SplitsNumbers (4300,MaxLevel);
			break;
		case 4400:
			SplitsNumbers (4400,MaxLevel);
			break;
		case 4500:
			SplitsNumbers (4500,MaxLevel);
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// The number after Boost_ is the enum's integer value, which the restore path casts back with
	/// (BoostType)int.
	/// </summary>
	public void SetBoosterdatatoServer(){
		// Each of the eleven entries is sent in its own call, with values as decimal strings of
		// the PlayerPrefs ints. Booster prefs keys are the enum names, and currencies use fixed
		// keys.
		Dictionary <string, string> data = new Dictionary<string, string> () { 
			{"Boost_" + (int)BoostType.Bomb, "" + PlayerPrefs.GetInt ("" + BoostType.Bomb)},
			{"Boost_" + (int)BoostType.Shovel, "" + PlayerPrefs.GetInt ("" + BoostType.Shovel)},
			{"Boost_" + (int)BoostType.ExtraMoves, "" + PlayerPrefs.GetInt ("" + BoostType.ExtraMoves)}, 
			{"Boost_" + (int)BoostType.Energy, "" + PlayerPrefs.GetInt ("" + BoostType.Energy)},
			{"Boost_" + (int)BoostType.ExtraTime, "" + PlayerPrefs.GetInt ("" + BoostType.ExtraTime)},
			{"Boost_" + (int)BoostType.Colorful_bomb, "" + PlayerPrefs.GetInt ("" + BoostType.Colorful_bomb)},
			{"Boost_" + (int)BoostType.Stripes, "" + PlayerPrefs.GetInt ("" + BoostType.Stripes)},
			{"Gems_", "" + PlayerPrefs.GetInt ("Gems")}, 
			{"Lifes_", "" + PlayerPrefs.GetInt ("Lifes")}, 
			{"Tickets_", "" + PlayerPrefs.GetInt ("Tickets")}, 
			{"UserLevels_", "" + PlayerPrefs.GetInt ("CurrentUnlockedLevel")}};

		foreach (var element in data) { 
			SocialController.Instance.SendUserBoostData(element.Key,element.Value );
		}
		// The extra purchase counters in InitScript.otherData go in one separate call after the
		// boosters.
		SocialController.Instance.SendUserOtherData ("AdditionalData", InitScript.otherData);
	}
	public void GetBoosterdataFromServer(Dictionary<string,string> boosterData,Dictionary<string,string> levelsReward,Dictionary<string, object> otherDataValue){
        // The local unlocked level defaults to 1 when the key is absent.
        int MaxLevel = PlayerPrefs.GetInt("CurrentUnlockedLevel",1);
		// Full restore runs only while the first-login flag is 0. Otherwise only UserMaxLevel is
		// refreshed.
		if (PlayerPrefs.GetInt ("OnfirstLogin") == 0) {
			foreach (var element in boosterData) {
				// Empty values are skipped. Keys are matched by substring, and values must parse
				// as integers or int.Parse throws.
				if (element.Value != "") {
					if (element.Key.Contains ("Boost_")) {
						// The name of the cast value, not its number, becomes the PlayerPrefs key,
						// matching the keys the upload reads.
						PlayerPrefs.SetInt ("" + ((BoostType)(int.Parse (element.Key.Replace ("Boost_", "")))), int.Parse (element.Value));
					} 
					if (element.Key.Contains ("Lifes_")) {
						PlayerPrefs.SetInt ("Lifes", int.Parse (element.Value));
						InitScript.lifes = PlayerPrefs.GetInt ("Lifes");
					} 
					if (element.Key.Contains ("Gems_")) {
						PlayerPrefs.SetInt ("Gems", int.Parse (element.Value));
						InitScript.Gems = PlayerPrefs.GetInt ("Gems");
					} 
					if (element.Key.Contains ("Tickets_")) {
						PlayerPrefs.SetInt ("Tickets", int.Parse (element.Value));
						InitScript.Tickets = PlayerPrefs.GetInt ("Tickets");
					} 
					if (element.Key.Contains ("UserLevels_")) {
						UserMaxLevel = int.Parse (element.Value);
						// Keeps the larger of the local and server levels: local 60 with server 55
						// stays 60, and local 40 with server 55 becomes 55.
						if (MaxLevel < UserMaxLevel) {
							MaxLevel = UserMaxLevel;
						}
					}  	
				}
			}
			PlayerPrefs.SetInt ("CurrentUnlockedLevel", MaxLevel);
			// Purchase counters go back into InitScript.otherData. Any InApp_PurchaseCount above 0
			// also sets DisableAds to 1, and the purchase value is stored as a float.
			if (otherDataValue != null && otherDataValue.Count > 0) {
				if (otherDataValue.Count > 0) {
					foreach (KeyValuePair<string, object> data in otherDataValue) {
						if (data.Key.Contains ("InApp_PurchaseCount")) {
							InitScript.otherData [data.Key] = data.Value;
							PlayerPrefs.SetInt (data.Key, int.Parse (data.Value.ToString ()));
							if (int.Parse (data.Value.ToString ()) > 0) {
								PlayerPrefs.SetInt ("DisableAds", 1);
							}
						} else if (data.Key.Contains ("InApp_PurchaseValue")) {
							InitScript.otherData [data.Key] = data.Value;
							PlayerPrefs.SetFloat (data.Key, float.Parse (data.Value.ToString ()));
						} else if (data.Key.Contains ("SP1_PurchaseCount")) {
							InitScript.otherData [data.Key] = data.Value;
						} else if (data.Key.Contains ("SP3_PurchaseCount")) {
							InitScript.otherData [data.Key] = data.Value;
						} else if (data.Key.Contains ("SP2_PurchaseCount")) {
							InitScript.otherData [data.Key] = data.Value;
						} else if (data.Key.Contains ("SP4_PurchaseCount")) {
							InitScript.otherData [data.Key] = data.Value;
						}
					}
					// Pack availability is rechecked once, after all counters are restored.
					InitScript.Instance.CheckSpecialPackAvailability ();
				}
			}
			// Each non-empty level_Reward entry replaces InitScript's reward string and reloads
			// the rewards, so with several entries the last one wins.
			foreach (var reward in levelsReward) {
				if (reward.Value != "" && reward.Key.Contains ("level_Reward")) {
					InitScript.Instance.levelRewards = reward.Value;
					InitScript.Instance.GetLevelRewardsFromParse (InitScript.Instance.totalLevelsNum);
				}
			}
			
		} else {

			foreach (var element in boosterData) {
				if (element.Value != "") {
					if (element.Key.Contains ("UserLevels_")) {
						UserMaxLevel = int.Parse (element.Value);
					}  	
				}
			}
		}
		PlayerPrefs.Save ();
	}
	/// <summary>
	/// Star counts and scores are written only when Levelstars is non-empty. Star keys pad the
	/// level to three digits, e.g. level 7 gives Level.007.StarsCount, and each level is also
	/// marked 1 under LevelParseStatus_.
	/// </summary>
	public void GetLeveldataFromServer(Dictionary<int,int> Levelstars,Dictionary<int,int> Levelscores){
		if (Levelstars.Count > 0) {
			foreach (KeyValuePair<int, int> data in Levelstars) {
				PlayerPrefs.SetInt (string.Format ("Level.{0:000}.StarsCount", data.Key), data.Value);
				PlayerPrefs.SetInt ("LevelParseStatus_" + data.Key, 1);
			}
			foreach (KeyValuePair<int, int> data in Levelscores) {
				PlayerPrefs.SetInt ("Score" + data.Key.ToString (), data.Value);
			}
			PlayerPrefs.Save ();
		}
	}
}
