using System.Collections.Generic;
#if UNITY_5_2 || UNITY_5_3_OR_NEWER || UNITY_PRO_LICENSE
using UnityEngine.UI;
#endif

namespace UnityEngine.UI.Extensions
{
	[AddComponentMenu("UI/Effects/NicerOutline")]
	public class NicerOutline : BaseMeshEffect
	{
		[SerializeField]
		private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);		// Color of the effect

		[SerializeField]
		private Vector2 m_EffectDistance = new Vector2(1f, -1f);				// How far is the shadow from the graphic

		[SerializeField]
		private bool m_UseGraphicAlpha = true;                      //使用文本的alpha值

		public Color effectColor
		{
			get { return m_EffectColor; }
			set
			{
				m_EffectColor = value;
				if (graphic != null)
					graphic.SetVerticesDirty();
			}
		}

		public Vector2 effectDistance
		{
			get { return m_EffectDistance; }
			set
			{
				if (value.x > 600)
					value.x = 600;
				if (value.x < -600)
					value.x = -600;

				if (value.y > 600)
					value.y = 600;
				if (value.y < -600)
					value.y = -600;

				if (m_EffectDistance == value)
					return;

				m_EffectDistance = value;

				if (graphic != null)
					graphic.SetVerticesDirty();
			}
		}

		public bool useGraphicAlpha
		{
			get { return m_UseGraphicAlpha; }
			set
			{
				m_UseGraphicAlpha = value;
				if (graphic != null)
					graphic.SetVerticesDirty();
			}
		}

		protected void ApplyShadowZeroAlloc(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
		{
			UIVertex vt;

			var neededCapacity = verts.Count*2;
			if (verts.Capacity < neededCapacity)
				verts.Capacity = neededCapacity;

			for (int i = start; i < end; ++i)
			{
				vt = verts[i];
				verts.Add(vt);

				Vector3 v = vt.position;
				v.x += x;
				v.y += y;
				vt.position = v;
				var newColor = color;
				if( m_UseGraphicAlpha )
					newColor.a = (byte)((newColor.a * verts[i].color.a) / 255);
				vt.color = newColor;
				verts[i] = vt;
			}
		}

		protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
		{
			var neededCapacity = verts.Count*2;
			if (verts.Capacity < neededCapacity)
				verts.Capacity = neededCapacity;

			ApplyShadowZeroAlloc(verts, color, start, end, x, y);
		}

		public override void ModifyMesh(VertexHelper vh)
		{
			if (!IsActive())
			{
				return;
			}

			var output = new List<UIVertex>();
			vh.GetUIVertexStream(output);

			//scale based on best fit
			var t = GetComponent<Text>();
			var ratio = 1f;
			if (t && t.resizeTextForBestFit)
				ratio = (float)t.cachedTextGenerator.fontSizeUsedForBestFit / (t.resizeTextMaxSize - 1);

			var eDistance = effectDistance;
			var x = eDistance.x * ratio;
			var y = eDistance.y * ratio;

			int start = 0;
			int end = output.Count;
			ApplyShadow(output, effectColor, start, output.Count, x, y);

			start = end;
			end = output.Count;
			ApplyShadow(output, effectColor, start, output.Count, x, -y);

			start = end;
			end = output.Count;
			ApplyShadow(output, effectColor, start, output.Count, -x, y);

			start = end;
			end = output.Count;
			ApplyShadow(output, effectColor, start, output.Count, -x, -y);

			start = end;
			end = output.Count;
			ApplyShadow(output, effectColor, start, output.Count, x, 0);

			start = end;
			end = output.Count;
			ApplyShadow(output, effectColor, start, output.Count, -x, 0);

			start = end;
			end = output.Count;
			ApplyShadow(output, effectColor, start, output.Count, 0, y);

			start = end;
			end = output.Count;
			ApplyShadow(output, effectColor, start, output.Count, 0, -y);

			vh.Clear();
			vh.AddUIVertexTriangleStream(output);
		}
	}
}
