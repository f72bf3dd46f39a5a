/*
 * Builds and caches meshes that hold one triangle for each cell of a width-by-height grid. The
 * triangles are split across several meshes, each capped at 21666 triangles (65000 / 3), so no
 * mesh exceeds 65000 vertices. GetMeshes returns the cached array while the cell count is
 * unchanged and all entries still exist; otherwise it rebuilds the whole set through GetMesh.
 * Cleanup destroys every mesh and clears the cache.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
    class Triangles {
        static Mesh[] meshes = null;
        static int currentTris;

        static bool HasMeshes () {
            if (meshes == null)
                return false;

            // A mesh destroyed elsewhere leaves a null entry, and that null forces GetMeshes to
            // rebuild.
            for (int i = 0; i < meshes.Length; i++)
                if (null == meshes[i])
                    return false;

            return true;
        }

        static void Cleanup () {
            if (null == meshes)
                return;

            for (int i = 0; i < meshes.Length; i++) {
                if (null != meshes[i]) {
                    Object.DestroyImmediate (meshes[i]);
                    meshes[i] = null;
                }
            }

            meshes = null;
        }

        static Mesh[] GetMeshes (int totalWidth, int totalHeight) {
            if (HasMeshes () && currentTris == (totalWidth * totalHeight)) {
                return meshes;
            }

            int maxTrisInTotal = 65000 / 3;
            int totalTris = totalWidth * totalHeight;
            currentTris = totalTris;

            // For example, 320x240 gives 76800 triangles, so ceil(76800 / 21666) = 4 meshes.
            int meshCount = Mathf.CeilToInt (((1.0f * totalTris)) / (1.0f * maxTrisInTotal));

            meshes = new Mesh[meshCount];

            int index = 0;
            int tris = 0;
            // Each pass takes at most maxTrisInTotal triangles. For 76800 triangles, index runs 0,
            // 21666, 43332, 64998, so the slots are 0 to 3 and the last holds 11802 triangles.
            for (index = 0; index < totalTris; index += tris) {  
                tris = Mathf.FloorToInt (Mathf.Clamp (totalTris - index, 0, maxTrisInTotal));
                meshes[index / maxTrisInTotal] = GetMesh (tris, index, totalWidth, totalHeight);
            }

            return meshes;
        }

        static Mesh GetMesh (int triCount, int triOffset, int totalWidth, int totalHeight) {
            Mesh mesh = new Mesh ();
            // DontSave keeps these runtime meshes out of saved scenes; they are released only
            // through Cleanup.
            mesh.hideFlags = HideFlags.DontSave;

            Vector3[] vertices = new Vector3[triCount * 3];
            Vector2[] uvs = new Vector2[triCount * 3];
            Vector2[] uvs2 = new Vector2[triCount * 3];
            int[] triangles = new int[triCount * 3];

            for (int i = 0; i < triCount; i++) {
                int i3 = i * 3;
                int index = triOffset + i;

                // Maps the cell to grid fractions. With a width of 4 and a height of 3, index 5
                // gives x = 0.25 and y = 1/3, which become a centre of (-0.5, -0.33) in the -1 to
                // 1 range.
                float x = Mathf.Floor (index % totalWidth) / (totalWidth);
                float y = Mathf.Floor (index / totalWidth) / (totalHeight);

                Vector3 cellCenter = new Vector3 (x * 2.0f - 1.0f, y * 2.0f - 1.0f, 1.0f);

                // All three vertices share the cell centre, so each triangle has zero area as
                // built. Only the first UV set tells its corners apart.
                vertices[i3 + 0] = cellCenter;
                vertices[i3 + 1] = cellCenter;
                vertices[i3 + 2] = cellCenter;

                uvs[i3 + 0] = new Vector2 (0.0f, 0.0f);
                uvs[i3 + 1] = new Vector2 (1.0f, 0.0f);
                uvs[i3 + 2] = new Vector2 (0.0f, 1.0f);

                // The second UV set gives every vertex of the triangle its cell's grid position.
                uvs2[i3 + 0] = new Vector2 (x, y);
                uvs2[i3 + 1] = new Vector2 (x, y);
                uvs2[i3 + 2] = new Vector2 (x, y);

                triangles[i3 + 0] = i3;
                triangles[i3 + 1] = i3 + 1;
                triangles[i3 + 2] = i3 + 2;
            }

            mesh.vertices = vertices;
            mesh.triangles = triangles;
            mesh.uv = uvs;
            mesh.uv2 = uvs2;

            return mesh;
        }
    }
}
