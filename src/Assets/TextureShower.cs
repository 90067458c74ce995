using UnityEngine;

namespace EdiTools
{

    // The texture drawer's marker: a square a tile wide over the tile under the mouse, showing the colour being
    // drawn with as tile (x, y) of the palette texture (x across, y up; TextureHandler's layout).
    public class TextureShower : MonoBehaviour
    {

        #region parent variables

        public int tilesAcrossTexture;
        public int tilesUpTexture;

        #endregion
        #region instance variables

        Mesh mesh;

        #endregion
        #region state changes

        void Start()
        {

            // Centred on the marker's position (the centre of a tile), just above the texture
            mesh = GetComponent<MeshFilter>().mesh;
            mesh.Clear();
            mesh.vertices = new Vector3[]{
                new Vector3(-0.5f, 0.01f, 0.5f),
                new Vector3(0.5f, 0.01f, 0.5f),
                new Vector3(0.5f, 0.01f, -0.5f),
                new Vector3(-0.5f, 0.01f, -0.5f)
            };
            mesh.triangles = new int[]{ 0, 1, 2, 0, 2, 3 };
            mesh.RecalculateNormals();

        }

        #endregion
        #region functions

        public void SetUv(int x, int y)
        {

            float textureUnitX = 1f / tilesAcrossTexture;
            float textureUnitY = 1f / tilesUpTexture;

            float u = textureUnitX * x;
            float v = textureUnitY * y;

            mesh.uv = new Vector2[]{
                new Vector2(u + Constant.TEXTURE_BLEED, v + textureUnitY - Constant.TEXTURE_BLEED),
                new Vector2(u + textureUnitX - Constant.TEXTURE_BLEED, v + textureUnitY - Constant.TEXTURE_BLEED),
                new Vector2(u + textureUnitX - Constant.TEXTURE_BLEED, v + Constant.TEXTURE_BLEED),
                new Vector2(u + Constant.TEXTURE_BLEED, v + Constant.TEXTURE_BLEED)
            };

        }

        #endregion

    }

}
