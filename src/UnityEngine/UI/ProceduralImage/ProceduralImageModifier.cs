/*
 * Base class for components that supply corner radii for an image rect, with at most one per
 * object.
 */
using UnityEngine;

namespace UnityEngine.UI.ProceduralImage {
	[DisallowMultipleComponent]
	public abstract class ProceduralImageModifier : MonoBehaviour {
		public abstract Vector4 CalculateRadius(Rect imageRect);
	}
}
