/*
 * Builds a flat ocean mesh for the Torletia namespace. createPlaneMesh lays a grid of shared
 * vertices on the XZ plane, centred on the origin, with a random red value in each vertex colour.
 * createOcean then gives every triangle its own three vertices, so normals come out per face
 * rather than smoothed. The extra copies double as a second UV set.
 */
using UnityEngine;
using System.Collections.Generic;

using Torletia;
using Random = UnityEngine.Random;

namespace Torletia
{
    public class OceanCreator
    {
        /// <summary>
        /// widthSegments and lengthSegments must be above zero, since both divide the sizes and the
        /// UV factors.
        /// </summary>
        private static Mesh createPlaneMesh(int widthSegments, int lengthSegments, float width, float length)
        {
            Mesh mesh = new Mesh();
            mesh.name = "OceanMesh";

            // There is one more vertex than segments along each side: 30 segments give 31 columns
            // of vertices.
            int h = widthSegments + 1;
            int v = lengthSegments + 1;
            int numTriangles = widthSegments * lengthSegments * 6;
            int numVertices = h * v;

            Vector3[] vertices = new Vector3[numVertices];
            Color[] colors = new Color[numVertices];
            Vector2[] uvs = new Vector2[numVertices];
            int[] triangles = new int[numTriangles];


            int index = 0;
            float uvFactorX = 1.0f / widthSegments;
            float uvFactorY = 1.0f / lengthSegments;
            // With width 30 over 30 segments, scaleX is 1. Subtracting half the width below puts
            // vertX between -15 and 15.
            float scaleX = width / widthSegments;
            float scaleY = length / lengthSegments;
            for (float y = 0.0f; y < v; y++)
            {
                for (float x = 0.0f; x < h; x++)
                {
                    float vertX = x * scaleX - width / 2.0f;
                    float vertY = y * scaleY - length / 2.0f;
                    float vertZ = 0.0f;
                    colors[index] = new Color(Random.Range(0, 1.0f), 0, 0);
                    // Grid y becomes world Z, and height stays 0, so the plane lies flat.
                    vertices[index] = new Vector3(vertX, vertZ, vertY);
                    uvs[index++] = new Vector2(x * uvFactorX, y * uvFactorY);
                }
            }

            index = 0;
            for (int y = 0; y < lengthSegments; y++)
            {
                for (int x = 0; x < widthSegments; x++)
                {
                    // The slots are filled out of order to set the winding. For the first quad
                    // with h = 31, this gives the triangles 31,1,0 and 32,1,31.
                    triangles[index + 2] = (y * h + x);
                    triangles[index] = ((y + 1) * h + x);
                    triangles[index + 1] = (y * h + x + 1);

                    triangles[index + 5] = ((y + 1) * h + x);
                    triangles[index + 3] = ((y + 1) * h + x + 1);
                    triangles[index + 4] = (y * h + x + 1);

                    index += 6;
                }
            }

            mesh.vertices = vertices;
            mesh.uv = uvs;
            mesh.colors = colors;
            mesh.triangles = triangles;
            mesh.RecalculateNormals();
            return mesh;
        }

        public static Mesh createOcean()
        {
            // A 30×30 grid makes 5400 triangle indices. After unwelding that is 5400 vertices,
            // which stays under Unity's default 16-bit index limit.
            Mesh mesh = createPlaneMesh(30, 30, 30, 30);
            Vector3[] normals = new Vector3[mesh.triangles.Length];
            Vector3[] vertices = new Vector3[mesh.triangles.Length];
            Vector2[] uvs = new Vector2[normals.Length];
            Color[] colors = new Color[mesh.triangles.Length];
            int[] triangles = new int[mesh.triangles.Length];

            for (int i = 0; i < mesh.triangles.Length; i++)
            {
                // Each corner is copied from the vertex its index points to. Triangles that touch
                // still get the same colour and UV at a shared corner, because they copy the same
                // source vertex.
                vertices[i] = mesh.vertices[mesh.triangles[i]];
                uvs[i] = mesh.uv[mesh.triangles[i]];
                colors[i] = mesh.colors[mesh.triangles[i]];
                normals[i] = mesh.normals[mesh.triangles[i]];
                triangles[i] = i;
            }
            mesh.vertices = vertices;
            mesh.colors = colors;
            mesh.normals = normals;
            mesh.triangles = triangles;
            mesh.uv = uvs;
            mesh.uv2 = uvs;

            mesh.RecalculateBounds();
            // This replaces the normals copied above. Because no vertex is shared, each normal is
            // its triangle's face normal.
            mesh.RecalculateNormals();


            return mesh;
        }


    }

    class FloatingObject
    {

        /// <summary>
        /// Pairs a transform with a list of vertex indices.
        /// </summary>
        public Transform t;
        public List<int> vertices = new List<int>();

    }
}
