/*
 * On enable, shows the first sprite on the attached Image when LevelManager.Instance exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class Background : MonoBehaviour
{
    public Sprite[] pictures;

    private void OnEnable()
    {
        if (LevelManager.Instance != null)
        {
			GetComponent<Image>().sprite = pictures [0];
        }
    }
}
