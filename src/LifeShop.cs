/*
 * Each enable shows the ad and buy buttons again; DisableButtons swaps them for the info text only
 * once until the next enable. The static instance keeps the first LifeShop enabled.
 */
using UnityEngine;
using I2.Loc;
using TheNextFlow.UnityPlugins;

public class LifeShop : MonoBehaviour {



	public static LifeShop instance;

	public int CostIfRefill;
	public UnityEngine.UI.Text refillCost;
	public GameObject buyButton;
	public GameObject adButton;
	public GameObject textInfo;
	public bool menuChanges = false;



	void OnEnable () {

		if (instance == null)
			instance = this;

		adButton.SetActive (true);
		buyButton.SetActive (true);
		textInfo.SetActive (false);

		menuChanges = false;
	}


	public void DisableButtons()
	{
		if (!menuChanges) {

			menuChanges = true;

			adButton.SetActive (false);
			buyButton.SetActive (false);
			textInfo.SetActive (true);
		}
	}


}
