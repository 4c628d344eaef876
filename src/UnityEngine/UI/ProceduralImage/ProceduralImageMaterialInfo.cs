/*
 * Bundles the values a procedural image needs: size, pixel-to-world scale, four corner radii and
 * border width. ToString prints them compactly for logging, e.g.
 * width:100,height:50,pws:1,radius:(…),bw:2.
 */
using UnityEngine;

namespace UnityEngine.UI.ProceduralImage
{
	public struct ProceduralImageMaterialInfo
    {
        public float width;

        public float height;
        public float pixelWorldScale;
        public Vector4 radius;
        public float borderWidth;

        public ProceduralImageMaterialInfo(float width, float height, float pixelWorldScale, Vector4 radius, float borderWidth)
        {
            this.width = width;
            this.height = height;
            this.pixelWorldScale = pixelWorldScale;
            this.radius = radius;
            this.borderWidth = borderWidth;
        }

        public override string ToString()
        {
            return string.Format("width:{0},height:{1},pws:{2},radius:{3},bw:{4}", width, height, pixelWorldScale, radius, borderWidth);
        }
    }
}
