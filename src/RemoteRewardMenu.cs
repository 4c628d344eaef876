/*
 * Runs a reward box popup. When enabled, it resets the backdrop, the content scale and the reward
 * display, and loops the box's idle animation. A click plays the open animation and starts a timed
 * coroutine. After 1.5 s the coroutine grants one entry of rewardTypes picked at random. After
 * another 1.5 s it closes and shrinks the popup and hands it to AnimationManager.CloseMenu. The
 * clicked flag blocks new clicks until that sequence ends.
 */
using UnityEngine;
using System.Collections;
using I2.Loc;
using System;
using UnityEngine.UI;
using Spine.Unity;
using PELSARA;

public class RemoteRewardMenu : MonoBehaviour {

	int value;
	Sprite icon;
	BoxRewardType currentType;
	public SkeletonGraphic boxAnimation;
	public Text rewardCountText;
	public Image rewardImage;
	public GameObject rewardObj;
	public RewardsItem [] rewardTypes;
	bool clicked;
	public iTween.EaseType thisType;
	Image bgObj;
	void Awake()
	{
		bgObj = GetComponent<Image>();
	}
	void OnEnable()
	{
		
		bgObj.color = new Color32(7, 7, 18, 245);
		// The close sequence scales this child to zero, so it must be restored to full size before
		// the popup shows again.
		transform.GetChild(0).localScale = new Vector3(1, 1, 1);
			rewardObj.SetActive(false);
		boxAnimation.AnimationState.SetAnimation(0, "idle", true);
	}
	public void OnRewardClick()
	{
		// StartCoroutine runs RewardPopup up to its first yield at once, so clicked is already
		// true when this returns and a second tap is ignored.
		if (!clicked) {
			boxAnimation.AnimationState.SetAnimation(0, "Open", false);
			StartCoroutine(RewardPopup());
		}
	}

	IEnumerator RewardPopup()
	{

        
        clicked = true;
		yield return new WaitForSeconds(1.5f);
		RandomReward();
		yield return new WaitForSeconds(1.5f);
		GetComponent<Animation>().Play("RemoteRewardClose");
		iTween.ScaleTo(transform.GetChild(0).gameObject, iTween.Hash("y",0f,"x",0f,"z", 0f,"time",0.5,"easeType", thisType));
		yield return new WaitForSeconds(0.6f);
		gameObject.GetComponent<AnimationManager>().CloseMenu();
		gameObject.transform.localScale = Vector3.one;
		clicked = false;
		yield return null;
	}
	void RandomReward()
	{

        // The int overload excludes the upper bound, so the index runs from 0 to Length - 1.
        int rewardIndex = UnityEngine.Random.Range (0,rewardTypes.Length) ;



                rewardImage.sprite = rewardTypes [rewardIndex].Icon;
                currentType = rewardTypes [rewardIndex].itemType;

                if (currentType == BoxRewardType.Diamond) {
                    // The +1 makes the maximum inclusive: with sr_maxDiamonds of 5 the grant is 1
                    // to 5 gems, and itemValue is not used for diamonds.
                    int diamondCount = UnityEngine.Random.Range (1, UnityRemoteData.sr_maxDiamonds + 1);
                    InitScript.Instance.AddGems (diamondCount);
                    rewardCountText.text = "+" + diamondCount.ToString ();
                    GameAnalytics.EarnVirtualCurrency (currencyType.gems.ToString (), diamondCount, menuPlacementType.special_reward,  sourceType.free);

                }
                else if (currentType == BoxRewardType.Life) {

                    // For lives, itemValue is passed as the duration and shown in minutes, so a
                    // value of 30 displays "30 min".
                    InfiniteLifeTimer.Instance.OnInfiniteLife (rewardTypes [rewardIndex].itemValue);
                    rewardCountText.text = "" + rewardTypes [rewardIndex].itemValue.ToString () + " min";
                }
                GameAnalytics.SpecialRewardClaimed(rewardTypes[rewardIndex].itemValue.ToString(),rewardTypes[rewardIndex].itemValue);
                rewardObj.SetActive (true);
                rewardObj.GetComponent<Animator> ().Play ("rewardanim");
            
        
	
	}
}
