// Stand-in for Unity's UI (UnityEngine.UI): graphics with their colour and mesh, texts, images,
// sliders, buttons and mesh effects. Nothing is drawn: a dirty graphic rebuilds its mesh at the
// end of the frame, a quad for its rect, and hands it to each mesh effect on its object.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    public class VertexHelper
    {
        private List<UIVertex> stream = new List<UIVertex>();

        public void GetUIVertexStream(List<UIVertex> output)
        {
            output.Clear();
            output.AddRange(stream);
        }

        public void Clear()
        {
            stream.Clear();
        }

        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            stream.AddRange(verts);
        }
    }

    public class Graphic : MonoBehaviour
    {
        internal static List<Graphic> dirty = new List<Graphic>();

        [SerializeField]
        private Color m_Color = Color.white;

        /// <summary>
        /// The mesh of the last rebuild, after the mesh effects; null before the first one.
        /// </summary>
        public List<UIVertex> mesh;

        public Color color
        {
            get { return m_Color; }
            set
            {
                m_Color = value;
                SetVerticesDirty();
            }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public void SetVerticesDirty()
        {
            if (!dirty.Contains(this))
            {
                dirty.Add(this);
            }
        }

        protected virtual void OnEnable()
        {
            SetVerticesDirty();
        }

        internal static void RebuildDirty()
        {
            Graphic[] graphics = dirty.ToArray();
            dirty.Clear();
            foreach (Graphic graphic in graphics)
            {
                if (graphic.isActiveAndEnabled)
                {
                    graphic.Rebuild();
                }
            }
        }

        private void Rebuild()
        {
            VertexHelper helper = new VertexHelper();
            PopulateMesh(helper);
            foreach (BaseMeshEffect effect in GetComponents<BaseMeshEffect>())
            {
                effect.ModifyMesh(helper);
            }
            mesh = new List<UIVertex>();
            helper.GetUIVertexStream(mesh);
        }

        /// <summary>
        /// Two triangles over the rect, in the graphic's colour.
        /// </summary>
        protected virtual void PopulateMesh(VertexHelper helper)
        {
            Rect r = rectTransform.rect;
            Vector3[] corners = { new Vector3(r.x, r.y), new Vector3(r.x, r.y + r.height), new Vector3(r.x + r.width, r.y + r.height), new Vector3(r.x + r.width, r.y) };
            List<UIVertex> quad = new List<UIVertex>();
            foreach (int i in new[] { 0, 1, 2, 2, 3, 0 })
            {
                quad.Add(new UIVertex { position = corners[i], color = m_Color });
            }
            helper.AddUIVertexTriangleStream(quad);
        }
    }

    public class TextGenerator
    {
        public int fontSizeUsedForBestFit;
    }

    public class Text : Graphic
    {
        [SerializeField]
        private string m_Text = "";
        public int fontSize = 14;
        public bool resizeTextForBestFit;
        public int resizeTextMaxSize = 40;
        private TextGenerator generator = new TextGenerator();

        public string text
        {
            get { return m_Text; }
            set
            {
                m_Text = value ?? "";
                SetVerticesDirty();
            }
        }

        public TextGenerator cachedTextGenerator
        {
            get { return generator; }
        }

        /// <summary>
        /// No font is measured here, so best fit settles on the largest size it may use.
        /// </summary>
        protected override void PopulateMesh(VertexHelper helper)
        {
            generator.fontSizeUsedForBestFit = resizeTextForBestFit ? resizeTextMaxSize : fontSize;
            base.PopulateMesh(helper);
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        public Graphic graphic
        {
            get { return GetComponent<Graphic>(); }
        }

        public bool IsActive()
        {
            return isActiveAndEnabled;
        }

        protected virtual void OnEnable()
        {
            if (graphic != null)
            {
                graphic.SetVerticesDirty();
            }
        }

        public abstract void ModifyMesh(VertexHelper vh);
    }
}
