/*
 * Same as MapLevelNumber, but reads the name of the great-grandparent object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapLevelNumber1 : MonoBehaviour
{

		// Use this for initialization
		void Start ()
		{
				int l = int.Parse (transform.parent.parent.parent.name.Replace ("Level", ""));
				GetComponent<Text> ().text = "" + l;
		}
	
}
