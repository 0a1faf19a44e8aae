/*
 * Overlap tests for spheres (circles in 2d) and line segments, on squared distances.
 */
using UnityEngine;

public static class PhysicsUtil
{
    public static float DistanceSquare(Vector3 a, Vector3 b)
    {
        return (a - b).sqrMagnitude;
    }

    public static bool SphereSphereIntersect(Vector2 centreA, float radiusA, Vector2 centreB, float radiusB)
    {
        float r = radiusA + radiusB;
        return (centreA - centreB).sqrMagnitude < r * r;
    }

    public static bool SphereSphereIntersect(Vector3 centreA, float radiusA, Vector3 centreB, float radiusB)
    {
        float r = radiusA + radiusB;
        return DistanceSquare(centreA, centreB) < r * r;
    }

    /// <summary>
    /// aToB is b - a and aToBDir its normalized direction; the closest point of the segment to the
    /// centre is tested against the radius.
    /// </summary>
    public static bool SphereLineSegmentIntersect(Vector2 centre, float radius, Vector2 a, Vector2 b, Vector2 aToB, Vector2 aToBDir)
    {
        float along = Mathf.Clamp(Vector2.Dot(centre - a, aToBDir), 0f, aToB.magnitude);
        Vector2 closest = a + aToBDir * along;
        return (centre - closest).sqrMagnitude < radius * radius;
    }
}
