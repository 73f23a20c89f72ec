/*
 * Builds one quad that covers rows by cols copies of the material's texture. Its UVs run from 0 to
 * cols and from 0 to rows, so a repeating texture tiles across it. Awake builds the mesh only when
 * the MeshFilter has no shared mesh. Calling Generate rebuilds it after rows, cols or ppu change.
 */
using UnityEngine;

namespace LorveRo.Meta.Views
{
    [RequireComponent(typeof (MeshRenderer))]
    [RequireComponent(typeof (MeshFilter))]
    public class TiledQuadMesh : MonoBehaviour
    {
        public int rows = 1;
        public int cols = 1;
        public float ppu = GameProperties.ppu;

        void Awake()
        {
            if (GetComponent<MeshFilter>().sharedMesh == null)
            {
                Generate();
            }
        }

        public void Generate()
        {
            var meshRenderer = GetComponent<MeshRenderer>();
            GetComponent<MeshFilter>().mesh = CreateTileMesh(meshRenderer.sharedMaterial.mainTexture, rows, cols);
        }

        private Mesh CreateTileMesh(Texture texture, int r, int c)
        {
            // Tile size is texture pixels over pixels per unit; a 256-pixel-wide texture at a ppu
            // of 32 gives tiles 8 units wide.
            Vector2 tileSize = new Vector2((texture.width / ppu), (texture.height / ppu));
            return CreateTileMesh(tileSize, r, c);
        }

        private static Mesh CreateTileMesh(Vector2 tileSize, int rows, int cols)
        {
            float width = tileSize.x * cols;
            float height = tileSize.y * rows;

            // Starting from the top-left corner at half the width and height centres the quad on
            // the object's origin.
            Vector3 start = new Vector3(-width / 2, height / 2, 0f);

            Vector3[] vertices = new Vector3[4];
            Vector3[] normals = new Vector3[4];
            Vector2[] uv = new Vector2[4];
            int[] triangles = new int[3*2];


            vertices[0] = start;
            vertices[1] = start + new Vector3(width, 0f, 0f);
            vertices[2] = start + new Vector3(width, -height, 0f);
            vertices[3] = start + new Vector3(0f, -height, 0f);

            normals.Fill(Vector3.back);

            uv[0] = new Vector2(0f, rows);
            uv[1] = new Vector2(cols, rows);
            uv[2] = new Vector2(cols, 0f);
            uv[3] = new Vector2(0f, 0f);

            // Triangles 0-1-3 and 1-2-3 wind clockwise when seen from the -z side, the side the
            // back-facing normals point to.
            triangles[0] = 0;
            triangles[1] = 1;
            triangles[2] = 3;

            triangles[3] = 1;
            triangles[4] = 2;
            triangles[5] = 3;

            return new Mesh
            {
                name = "TiledQuadMesh (Auto)",
                vertices = vertices,
                normals = normals,
                triangles = triangles,
                uv = uv
            };
        }
    }
}
