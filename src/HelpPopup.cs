using System.Collections;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// The tutorial popup: its skeleton plays the tutorial's animation while the popup shows.
/// </summary>
public class HelpPopup : MonoBehaviour
{
    public SkeletonGraphic skeleton;

    /// <summary>
    /// Run by Help; once the player has closed the popup, Help shows the next step.
    /// </summary>
    public IEnumerator Tutorial()
    {
        skeleton.AnimationState.SetAnimation(0, Help.instance.presentAnimation.ToString(), true);
        yield return new WaitWhile(() => gameObject.activeSelf);
        Help.instance.Show(0);
    }
}
