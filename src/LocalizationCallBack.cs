/*
 * Fills a runtime value into localized I2 text and picks the description term that matches the
 * current level's goal. When a translation is applied, OnModifyLocalization reads
 * Localize.MainTranslation and builds a string chosen by currentType. The string comes from
 * PlayerPrefs, LevelManager, the app version or the logged-in user, and the translation is written
 * back with the {DATA_VALUE} token replaced. UpdateDiscription1 switches the Localize term on the
 * same object instead of editing text.
 */
using UnityEngine;
using DG.Tweening;
using I2.Loc;
using Facebook.Unity;
using Parse;

public class LocalizationCallBack : MonoBehaviour
{
    public enum TypeofData
    {
        LevelNum, TargetScore, TargetDiscription1, ContinueSeconds, ContinueMoves, version, userID, None
    }

    /// <summary>
    /// Set per object in the inspector. With None, the code only logs a reminder, and the token is
    /// then replaced with an empty string.
    /// </summary>
    public TypeofData currentType = TypeofData.None;

    public void OnModifyLocalization()
    {
        // Without a translation there is nothing to edit, and returning early avoids calling
        // Replace on a null string.
        if (string.IsNullOrEmpty(Localize.MainTranslation))
        {
            return;
        }

        string Data = string.Empty;

        // TargetDiscription1 has no case, so it also leaves Data empty.
        switch (currentType)
        {
            case TypeofData.LevelNum:
                Data = PlayerPrefs.GetInt("OpenLevel").ToString();
                break;
            case TypeofData.TargetScore:
                // Levels with a stars goal show the score needed for the stars target; any other
                // goal shows the one-star threshold.
                if (LevelManager.Instance.target == Target.STARS)
                    Data = LevelManager.Instance.GetScoresOfTargetStars().ToString();
                else
                    Data = LevelManager.Instance.star1.ToString();
                break;
            case TypeofData.version:
                Data = Application.version;
                break;
            case TypeofData.userID:
                ParseUser parseUser= ParseUser.CurrentUser;
                // The ID is shown only when both the Facebook and Parse sessions are active;
                // otherwise the token becomes empty.
                if (FB.IsLoggedIn && parseUser.IsAuthenticated && parseUser.ObjectId != null)
                {
                    Data = parseUser.ObjectId;
                }
                break;
            case TypeofData.ContinueMoves:
                // For example, an ExtraFailedMoves of 5 gives "+5".
                Data = "+" + LevelManager.Instance.ExtraFailedMoves.ToString();
                break;
            case TypeofData.ContinueSeconds:
                Data = "+" + LevelManager.Instance.ExtraFailedSecs.ToString();
                break;
            case TypeofData.None:
                Debug.Log("Please assign type of parameter");
                break;

        }

        Localize.MainTranslation = Localize.MainTranslation.Replace("{DATA_VALUE}", Data);
    }

    /// <summary>
    /// A goal other than the six listed leaves the current term unchanged.
    /// </summary>
    public void UpdateDiscription1()
    {
        if (LevelManager.Instance.target == Target.STARS)
        {
            gameObject.GetComponent<Localize>().SetTerm("Get Stars");
        }
        else if (LevelManager.Instance.target == Target.BLOCKS)
        {
            gameObject.GetComponent<Localize>().SetTerm("Destroy blocks");
        }
        else if (LevelManager.Instance.target == Target.COLLECT)
        {
            gameObject.GetComponent<Localize>().SetTerm("Collect these items");
        }
        else if (LevelManager.Instance.target == Target.ITEMS)
        {
            gameObject.GetComponent<Localize>().SetTerm("Collect these spots");
        }
        else if (LevelManager.Instance.target == Target.CAGES)
        {
            gameObject.GetComponent<Localize>().SetTerm("Break all Glass blocks");
        }
        else if (LevelManager.Instance.target == Target.BOMBS)
        {
            gameObject.GetComponent<Localize>().SetTerm("Destroy color bombs");
        }
    }
}
