/*
 * Pages back and forth through the sprites array into the image, clamping the index so paging
 * stops at the first and last sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    public Sprite[] sprites;
    public Image image;
    public Text information;

    int i = 0;

    public Sprite tutorial_iceblock, tutorial_ingrediants, tutorial_pumpkins, tutorial_spikes;

    public void Next()
    {
        i++;
        i = Mathf.Clamp(i, 0, sprites.Length - 1);
        SetImage();

    }

    public void Back()
    {
        i--;
        i = Mathf.Clamp(i, 0, sprites.Length - 1);
        SetImage();
    }

    private void SetImage()
    {
        image.sprite = sprites[i];
    }
}
