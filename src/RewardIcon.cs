/*
 * Shows one of the sprites by index and sets the caption's localization term: index 0 gets the
 * gems text, any other index gets the life text.
 */
using UnityEngine;
using PELSARA;
using UnityEngine.UI;
using I2.Loc;

public class RewardIcon : MonoBehaviour {
    public Sprite[] sprites;
    public Image icon;
    public Text textinfo;


    public void SetIconSprite(int i)
    {
        icon.sprite = sprites[i];
        if (i == 0) { textinfo.GetComponent<Localize>().SetTerm("You owned 2 free gems"); }
        else { textinfo.GetComponent<Localize>().SetTerm("You owned 1 free life"); }
    }
}
