/*
 * On start, saves each child level's local position to PlayerPrefs under one-based keys.
 */
using UnityEngine;

public class StoreTranformValues : MonoBehaviour 
{
	public GameObject levelsObjs;
	public Transform[] levels;
	// Use this for initialization
	void Start () 
	{
		Debug.Log ("sdsdf");

		if (levelsObjs != null) 
		{
			// The array is rebuilt from the children, replacing any levels assigned in the
			// Inspector.
			levels = new Transform[levelsObjs.transform.childCount];
			// At most 2500 children are read; with 3 children, keys Level_X_1 through Level_X_3
			// are written.
			for (int i = 0; i < 2500 && i < levels.Length; i++) 
			{
				levels [i] = levelsObjs.transform.GetChild (i).transform;

				PlayerPrefs.SetFloat ("Level_X_" + (i + 1).ToString (), levels [i].localPosition.x);
				PlayerPrefs.SetFloat ("Level_Y_" + (i + 1).ToString (), levels [i].localPosition.y);
			}
		}
	}
}
