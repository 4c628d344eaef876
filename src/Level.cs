using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using TheNextFlow.UnityPlugins;

public class Level : MonoBehaviour
{




		public int number;
		public Text label;
		public GameObject lockimage;

		// Use this for initialization
		void Start ()
		{
				// A level unlocks once the previous one has a positive score. Level 1 reads
				// "Score0".
				if (PlayerPrefs.GetInt ("Score" + (number - 1)) > 0) {
						lockimage.gameObject.SetActive (false);
						label.text = "" + number;
				}
				// The number is padded to three digits, e.g. 7 gives "Level.007.StarsCount".
				// Children Star1 to StarN must exist.
				int starsCount = PlayerPrefs.GetInt (string.Format ("Level.{0:000}.StarsCount", number), 0);
				if (starsCount > 0) {
						for (int i=1; i<=starsCount; i++) {
								transform.Find ("Star" + i).gameObject.SetActive (true);
						}
				}
		}


		
		public void StartLevel ()
		{
				// Opens the level as a map button does, once Start's rule has it unlocked.
				if (PlayerPrefs.GetInt ("Score" + (number - 1)) > 0) {
						LevelMapDisplayer.OnLevelSelected (number);
				}
		}

}
