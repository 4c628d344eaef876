/*
 * Shows the number from the grandparent's name: "Level12" gives 12. int.Parse throws on anything
 * else.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapLevelNumber : MonoBehaviour
{

		// Use this for initialization
		void Start ()
		{
				int l = int.Parse (transform.parent.parent.name.Replace ("Level", ""));
				GetComponent<Text> ().text = "" + l;
		}
	
}
