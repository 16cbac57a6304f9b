/*
 * Reads every TriangulatorPoint's position into vertices, uses their signed area to set a
 * counter-clockwise order of indices, then repeatedly cuts off a convex corner whose triangle
 * holds no other remaining point. Each cut adds three vertex indices to triangles; Cross and
 * Inside supply the turn and containment tests.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fills the outline of the scene's TriangulatorPoints, in the order they were made, with
/// triangles (ear clipping): vertices and triangles hold the mesh, drawn in color.
/// </summary>
public class CreateMesh : MonoBehaviour
{
    public Color color = Color.black;
    public Vector2[] vertices = new Vector2[0];
    public int[] triangles = new int[0];

    public void GenMesh()
    {
        TriangulatorPoint[] points = FindObjectsOfType<TriangulatorPoint>();
        vertices = new Vector2[points.Length];
        // Twice the signed (shoelace) area: for (0,0),(1,0),(1,1),(0,1) the terms are 0+1+1+0 = 2,
        // positive, so no reversal.
        float area = 0;
        for (int i = 0; i < points.Length; i++)
        {
            vertices[i] = points[i].transform.position;
        }
        List<int> left = new List<int>();
        for (int i = 0; i < vertices.Length; i++)
        {
            Vector2 a = vertices[i];
            Vector2 b = vertices[(i + 1) % vertices.Length];
            area += a.x * b.y - b.x * a.y;
            left.Add(i);
        }
        // Ears are cut counter-clockwise.
        if (area < 0)
            left.Reverse();
        List<int> tris = new List<int>();
        while (left.Count > 3)
        {
            bool cut = false;
            for (int i = 0; i < left.Count && !cut; i++)
            {
                int a = left[(i + left.Count - 1) % left.Count];
                int b = left[i];
                int c = left[(i + 1) % left.Count];
                // A corner with zero or negative turn is straight or reflex and cannot be an ear.
                if (Cross(vertices[b] - vertices[a], vertices[c] - vertices[b]) <= 0)
                    continue;
                bool empty = true;
                foreach (int p in left)
                {
                    // Inside counts a point lying on an edge as inside, so it blocks the ear too.
                    if (p != a && p != b && p != c && Inside(vertices[p], vertices[a], vertices[b], vertices[c]))
                        empty = false;
                }
                if (!empty)
                    continue;
                tris.Add(a);
                tris.Add(b);
                tris.Add(c);
                left.RemoveAt(i);
                cut = true;
            }
            // An outline that crosses itself has no ear left.
            if (!cut)
                break;
        }
        // Only a clean finish leaves exactly three; a break leaves more unfilled, and fewer than
        // three points give no triangles.
        if (left.Count == 3)
            tris.AddRange(left);
        triangles = tris.ToArray();
    }

    float Cross(Vector2 a, Vector2 b)
    {
        return a.x * b.y - a.y * b.x;
    }

    bool Inside(Vector2 p, Vector2 a, Vector2 b, Vector2 c)
    {
        return Cross(b - a, p - a) >= 0 && Cross(c - b, p - b) >= 0 && Cross(a - c, p - c) >= 0;
    }
}
