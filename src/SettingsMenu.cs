/*
 * Drives the settings panel. On enable it shows the Parse user id and the logout button only when
 * Facebook is logged in and the current Parse user is authenticated with an object id. It also
 * fills the device-language label and sets the language ticks. When localization supports the
 * system language and that language isn't English, the saved DevicePreferredLang flag picks the
 * tick: 1 means English, any other value means device language. Otherwise English is ticked and
 * the device-language option is hidden. SetEnglish and SetDeviceLanguage write that flag, switch
 * CurrentLanguage, swap the ticks and log the press.
 */
using UnityEngine;
using Kakera;
using DarkTonic.MasterAudio;
using I2.Loc;
using PELSARA;
using UnityEngine.UI;
using Facebook.Unity;
using Parse;
public class SettingsMenu : MonoBehaviour {

	public Text appVersion;
	public Text parseUserId;
	void OnEnable()
	{
		// Both are hidden first so they stay hidden unless every login check below passes.
		parseUserId.gameObject.SetActive(false);
		fb_LogoutButton.SetActive (false);
		ParseUser user = ParseUser.CurrentUser;
        if (FB.IsLoggedIn && user != null && user.IsAuthenticated && user.ObjectId != null)
		{
			parseUserId.gameObject.SetActive(true);
			fb_LogoutButton.SetActive (true);
		}

        UpdateText();

        // Both ticks are cleared so exactly one is switched back on by the branches below.
        eng_tick.SetActive(false);
        device_tick.SetActive(false);
		if (LocalizationManager.HasLanguage (Application.systemLanguage.ToString (), true, true, true) && Application.systemLanguage != SystemLanguage.English) {
			
			if (PlayerPrefs.GetInt ("DevicePreferredLang", 0) == 1) {
				
				eng_tick.SetActive (true);
			} 	else {
				device_tick.SetActive (true);
			}
		}
		else
		{
			eng_tick.SetActive (true);
			device_LangObj.SetActive(false);
		}
	}
	public GameObject eng_tick, device_tick;
	public GameObject device_LangObj;
	public Text devicelaung;
	public void SetEnglish()
	{
		PlayerPrefs.SetInt ("DevicePreferredLang", 1);

		LocalizationManager.CurrentLanguage = "English";


		
	
			eng_tick.SetActive (true);
			device_tick.SetActive (false);

		GameAnalytics.ButtonTracks (CanvasGlobalMenu.Instance.settingsMenu.name, "English");

	}
	public void SetDeviceLanguage()
	{
		PlayerPrefs.SetInt ("DevicePreferredLang", 0);

		// The SystemLanguage enum name serves as the language name, the same string OnEnable
		// checks with HasLanguage.
		LocalizationManager.CurrentLanguage = Application.systemLanguage.ToString ();
		device_tick.SetActive (true);
		eng_tick.SetActive (false);
		GameAnalytics.ButtonTracks (CanvasGlobalMenu.Instance.settingsMenu.name, "Local_Language");
	}
	void UpdateText()	
	{
		// Unknown also shows English, and any unlisted language leaves the label text unchanged
		// and only logs a message.
		switch (Application.systemLanguage) {
		case SystemLanguage.English:
			devicelaung.text = "English";
			break;
		case SystemLanguage.French:
			devicelaung.text = "Française";
			break;
		case SystemLanguage.German:
			devicelaung.text = "Deutsche";
			break;
		case SystemLanguage.Hungarian:
			devicelaung.text = "Magyar";
			break;
		case SystemLanguage.Indonesian:
			devicelaung.text = "Bahasa Indonesia";
			break;
		case SystemLanguage.Italian:
			devicelaung.text = "Italiana";
			break;
		case SystemLanguage.Japanese:
			devicelaung.text = "日本語";
			break;
		case SystemLanguage.Korean:
			devicelaung.text = "한국어";
			break;
		case SystemLanguage.Portuguese:
			devicelaung.text = "Português";
			break;
		case SystemLanguage.Russian:
			devicelaung.text = "русский";
			break;
		case SystemLanguage.Spanish:
			devicelaung.text = "Española";
			break;
		case SystemLanguage.Thai:
			devicelaung.text = "ไทย";
			break;
		case SystemLanguage.Turkish:
			devicelaung.text = "Türk";
			break;
		case SystemLanguage.Vietnamese:
			devicelaung.text = "Tiếng Việt";
			break;
		case SystemLanguage.Unknown:
			devicelaung.text = "English";
			break;
		default:
			Debug.Log("Please Assign Proper Value");
			break;
		}
	}
	public GameObject fb_LogoutButton;
}
