using UnityEngine.UI.ProceduralImage;

/// <summary>
/// Radius with the same value in all corners.
/// </summary>
[ModifierID("Uniform")]
public class UniformModifier : ProceduralImageModifier {
	[UnityEngine.SerializeField]
	private float radius;

	public float Radius {
		get { return this.radius; }
		set { this.radius = value; }
	}

	/// <summary>
	/// The rect is ignored and every corner gets the same radius, e.g. 8 gives (8, 8, 8, 8).
	/// </summary>
	public override UnityEngine.Vector4 CalculateRadius(UnityEngine.Rect imageRect) {
		return new UnityEngine.Vector4(this.radius, this.radius, this.radius, this.radius);
	}
}
