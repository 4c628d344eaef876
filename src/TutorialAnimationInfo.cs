/*
 * Steps a looping Spine tutorial animation forward or back through a fixed count of clips,
 * wrapping at both ends, and updates the localized caption to match.
 */
using I2.Loc;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class TutorialAnimationInfo : MonoBehaviour
{
    public SkeletonGraphic tutorialAnimation;
    public int animationIndex;
    public string[] messages;
    public int totalAnimations = 13;
    public Text description;

    public void NextAnimation()
    {
        animationIndex++;
        // With totalAnimations 13, index 12 moves to 13 and wraps to 0.
        if (animationIndex > totalAnimations - 1)
        {
            animationIndex = 0;
        }
        // The enum value's name is used as the clip name, so AnimationNames order must match clip
        // order.
        tutorialAnimation.AnimationState.SetAnimation(0, ((AnimationNames)animationIndex).ToString(), true);
        // messages needs at least totalAnimations entries.
        description.GetComponent<Localize>().SetTerm(messages[animationIndex]);
    }

    public void PreviousAnimation()
    {
        animationIndex--;
        if (animationIndex < 0)
        {
            animationIndex = totalAnimations - 1;
        }
        tutorialAnimation.AnimationState.SetAnimation(0, ((AnimationNames)animationIndex).ToString(), true);
        description.GetComponent<Localize>().SetTerm(messages[animationIndex]);
    }
}
