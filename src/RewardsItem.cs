/*
 * One inspector-editable reward entry: its type, icon and amount.
 */
using UnityEngine;
using UnityEngine.UI;
using PELSARA;
[System.Serializable]
public class RewardsItem
{
	public BoxRewardType itemType;
	public Sprite Icon;
	public int itemValue;
}
