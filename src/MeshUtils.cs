using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mesh helpers for the snake's loop shapes.
/// </summary>
public static class MeshUtils
{
    /// <summary>
    /// Ear-clipping triangulation of the closed outline in x and z, either winding. The vertices
    /// are the points themselves; triangles are index triples into them. With facing 1 (or any
    /// value >= 0) every triangle faces up (+y), with a negative facing down. Collinear and
    /// repeated points are dropped; an outline that crosses itself still ends, with a rougher
    /// shape.
    /// </summary>
    public static void TriangulatePoly(List<Vector3> points, int facing, ref List<Vector3> vertices, ref List<int> triangles)
    {
        vertices = new List<Vector3>(points);
        triangles = new List<int>();
        if (points.Count < 3)
            return;

        // The outline's winding: the sign of its area as Cross(b - a, c - a).y measures it.
        float area = 0;
        for (int i = 1; i < points.Count - 1; i++)
        {
            area += CrossY(points[0], points[i], points[i + 1]);
        }
        if (area == 0)
            return;
        float winding = area > 0 ? 1f : -1f;

        List<int> left = new List<int>();
        for (int i = 0; i < points.Count; i++)
        {
            left.Add(i);
        }

        // Each pass removes one point, so the loop ends.
        while (left.Count > 3)
        {
            int ear = -1;
            int convex = -1;
            int flat = -1;
            for (int i = 0; i < left.Count && ear < 0 && flat < 0; i++)
            {
                Vector3 a = points[left[(i + left.Count - 1) % left.Count]];
                Vector3 b = points[left[i]];
                Vector3 c = points[left[(i + 1) % left.Count]];
                float turn = CrossY(a, b, c) * winding;
                if (turn == 0)
                {
                    flat = i;
                }
                else if (turn > 0)
                {
                    if (convex < 0)
                        convex = i;
                    if (!AnyInside(points, left, i, a, b, c, winding))
                        ear = i;
                }
            }
            if (flat >= 0)
            {
                // A collinear or repeated point adds no area: it goes without a triangle.
                left.RemoveAt(flat);
                continue;
            }
            // No clean ear (the outline crosses itself): clip the first convex corner anyway.
            if (ear < 0)
                ear = convex >= 0 ? convex : 0;
            AddTriangle(points, triangles, left[(ear + left.Count - 1) % left.Count], left[ear], left[(ear + 1) % left.Count], facing);
            left.RemoveAt(ear);
        }

        if (left.Count == 3 && CrossY(points[left[0]], points[left[1]], points[left[2]]) != 0)
            AddTriangle(points, triangles, left[0], left[1], left[2], facing);
    }

    // The y of Cross(b - a, c - a). Positive means the triangle a, b, c faces up in Unity.
    static float CrossY(Vector3 a, Vector3 b, Vector3 c)
    {
        return (b.z - a.z) * (c.x - a.x) - (b.x - a.x) * (c.z - a.z);
    }

    // Whether another remaining point lies inside or on the corner triangle a, b, c.
    static bool AnyInside(List<Vector3> points, List<int> left, int corner, Vector3 a, Vector3 b, Vector3 c, float winding)
    {
        for (int j = 0; j < left.Count; j++)
        {
            if (j == corner || j == (corner + 1) % left.Count || j == (corner + left.Count - 1) % left.Count)
                continue;
            Vector3 p = points[left[j]];
            if (SameXZ(p, a) || SameXZ(p, b) || SameXZ(p, c))
                continue;
            if (CrossY(a, b, p) * winding >= 0 && CrossY(b, c, p) * winding >= 0 && CrossY(c, a, p) * winding >= 0)
                return true;
        }
        return false;
    }

    static bool SameXZ(Vector3 p, Vector3 q)
    {
        return p.x == q.x && p.z == q.z;
    }

    static void AddTriangle(List<Vector3> points, List<int> triangles, int a, int b, int c, int facing)
    {
        bool up = CrossY(points[a], points[b], points[c]) > 0;
        if (up == (facing >= 0))
        {
            triangles.Add(a);
            triangles.Add(b);
            triangles.Add(c);
        }
        else
        {
            triangles.Add(a);
            triangles.Add(c);
            triangles.Add(b);
        }
    }
}
