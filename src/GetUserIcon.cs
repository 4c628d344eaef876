/*
 * Each time this object is enabled, sets its Image to the Facebook profile picture when one is
 * loaded, and otherwise to the assigned default sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetUserIcon : MonoBehaviour {
    public Sprite commomIcon;
	void OnEnable () {
        if (FacebookManager.THIS != null && FacebookManager.THIS.userProfile_pic != null)
        {
            GetComponent<Image>().sprite = FacebookManager.THIS.userProfile_pic;
        }
        else
        {
            GetComponent<Image>().sprite = commomIcon;
        }
    }
}
