/*
 * Holds UI Text references for a special pack's name, its prices, its offer percentage and one
 * text per item.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialPackRef : MonoBehaviour 
{
	public Text packName, actualPrice, offerPrice, offerPercentage;

	public Text Gemstxt;
	public Text Life_Timetxt;
	public Text Bombtxt;
	public Text Colorful_bombtxt;
	public Text Energytxt;
	public Text Extra_movestxt;
	public Text Shoveltxt;
	public Text Stripstxt;
}
