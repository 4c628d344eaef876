/*
 * One frame after enabling, sets the Localize term to Moves or Timer by the level's limit type;
 * disabling clears the text.
 */
using UnityEngine;
using System.Collections;
using I2.Loc;

public class MovesTime : MonoBehaviour
{



	void OnEnable(){

			StartCoroutine (WaitForLoading ());
	}

	void OnDisable(){
		GetComponent<UnityEngine.UI.Text> ().text= "";
		}
	IEnumerator WaitForLoading() {
		// Yielding a plain object only waits one frame; it does not wait for Instance to exist.
		yield return LevelManager.Instance;
		if (LevelManager.Instance.limitType == LIMIT.MOVES) {
			GetComponent<Localize> ().SetTerm ("Moves");
		} else {
			GetComponent<Localize> ().SetTerm ("Timer");
		}
	}
	
}
