/*
 * Rounds only the two corners along one chosen edge of a procedural image, using a single radius.
 */
using UnityEngine;
using UnityEngine.UI.ProceduralImage;

[ModifierID("Only One Edge")]
public class OnlyOneEdgeModifier : ProceduralImageModifier
{
    public enum ProceduralImageEdge
    {
        Top,
        Bottom,
        Left,
        Right
    }

    [SerializeField]
    private float radius;

    [SerializeField]
    private ProceduralImageEdge side;

    public float Radius
    {
        get { return radius; }
        set { radius = value; }
    }

    public ProceduralImageEdge Side
    {
        get { return side; }
        set { side = value; }
    }

    /// <summary>
    /// Each edge rounds the two components it shares with its neighbouring edges: Top sets x and y,
    /// and Right sets y and z. So x to w run clockwise from top-left, e.g. Bottom with radius 8
    /// gives (0, 0, 8, 8).
    /// </summary>
    public override Vector4 CalculateRadius(Rect imageRect)
    {
        switch (side)
        {
            case ProceduralImageEdge.Top:
                return new Vector4(radius,radius,0,0);
            case ProceduralImageEdge.Right:
                return new Vector4(0, radius, radius, 0);
            case ProceduralImageEdge.Bottom:
                return new Vector4(0, 0, radius, radius);
            case ProceduralImageEdge.Left:
                return new Vector4(radius, 0, 0, radius);
            default:
                return new Vector4(0, 0, 0, 0);
        }
    }
}
