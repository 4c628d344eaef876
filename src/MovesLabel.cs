/*
 * Whenever enabled, if LevelManager exists, labels this Text MOVES for move limits and TIME for
 * any other limit type.
 */
using UnityEngine;

public class MovesLabel : MonoBehaviour {


	public Sprite[] sprites;

	void OnEnable () {

		if (LevelManager.Instance != null) 
		{   
			if (LevelManager.Instance.limitType == LIMIT.MOVES)
			{   
				GetComponent<UnityEngine.UI.Text> ().text = "MOVES";
			
			}
			else
			{
				GetComponent<UnityEngine.UI.Text>().text = "TIME";
					
			}
		}
    }
}
