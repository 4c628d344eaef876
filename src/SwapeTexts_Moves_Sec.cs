/*
 * When enabled, shows the moves label or the seconds label to match the level's limit type; when
 * disabled, hides both.
 */
using UnityEngine;
using DG.Tweening;

public class SwapeTexts_Moves_Sec : MonoBehaviour
{
    public GameObject moves, sec;

    void OnEnable()
    {
        moves.SetActive(false);
        sec.SetActive(false);
        if (LevelManager.Instance.limitType == LIMIT.MOVES)
        {
            moves.SetActive(true);
        }
        else
        {
            sec.SetActive(true);
        }
    }

    void OnDisable()
    {
        moves.SetActive(false);
        sec.SetActive(false);
    }

}
