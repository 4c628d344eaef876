/*
 * Gives all four corners half the shorter side, e.g. a 200×80 rect gives radius 40, a pill shape.
 */
using UnityEngine;
using UnityEngine.UI.ProceduralImage;

[ModifierID("Round")]
public class RoundModifier : ProceduralImageModifier
{
    public override Vector4 CalculateRadius(Rect imageRect)
    {
        float radius = Mathf.Min(imageRect.width, imageRect.height) * 0.5f;
        return new Vector4(radius, radius, radius, radius);
    }
}
