/*
 * A polyline of points, stored in local or world space, with a cached total length used to sample
 * positions by fraction of length or by z coordinate. Samples, the end points included, are
 * converted to world space. The indexer and AddPoint() call Recalculate, but Remove and
 * AddPoint(Vector3) do not.
 * Callers must therefore call Recalculate after those two before using Length or GetPosition.
 * SetNextTarget fills the target fields with a random value for other code to read.
 */
using UnityEngine;

public class LinearPath : MonoBehaviour
{
    [SerializeField] 
    private Space           space = Space.Self;
    /// <summary>
    /// Sum of the segment lengths, kept current by Recalculate. It is serialized so the saved value
    /// is available on load without recalculating.
    /// </summary>
    [SerializeField] [HideInInspector] 
    private float           length;
    [SerializeField] 
    private BetterList<Vector3>  points = new BetterList<Vector3>();
    private float           pathTarget;
    private bool            targetSet = false;

    private delegate Vector3 TransformFunc(Vector3 v);

    public int Count
    {
        get { return (null != points ? points.size : 0); }
    }

    public float Length
    {
        get { return length; }
    }

    /// <summary>
    /// Setting a point to a different value recalculates the length, while an equal value is
    /// ignored.
    /// </summary>
    public Vector3 this[int idx]
    {
        get { return points[idx]; }
        set
        {
            if (points[idx] != value)
            {
                points[idx] = value;
                Recalculate();
            }
        }
    }

    /// <summary>
    /// Changing the space converts every stored point so the path stays where it was in the world.
    /// </summary>
    public Space Space
    {
        get { return space; }
        set
        {
            if (space != value)
            {
                space = value;
                ChangeSpace(space);
            }
        }
    }

    /// <summary>
    /// An empty path gives the origin for both ends.
    /// </summary>
    public Vector3 StartPoint
    {
        get { return (points.size > 0 ? points[0] : Vector3.zero); }
    }
    public Vector3 EndPoint
    {
        get { return (points.size > 0 ? points[points.size - 1] : Vector3.zero); }
    }
    public float Target
    {
        get { return pathTarget; }
    }
    public bool TargetSet
    {
        get { return targetSet; }
    }

    private void OnValidate()
    {
        // Restores an empty list if deserialization left points null, so the other members can
        // index it.
        if (null == points) points = new BetterList<Vector3>();
    }

    private void ChangeSpace(Space target)
    {
        TransformFunc func = null;
        // Switching to World maps local points outward with TransformPoint. Switching to Self maps
        // world points back with InverseTransformPoint, using the current transform.
        if (Space.World == target)
        {
            func = transform.TransformPoint;
        }
        else
        {
            func = transform.InverseTransformPoint;
        }

        for (int idx = 0; idx < points.size; idx++)
        {
            points[idx] = func(points[idx]);
        }

        Recalculate();
    }

    public void Remove(int idx)
    {
        points.RemoveAt(idx);
    }

    /// <summary>
    /// Duplicates the last point, or the origin for an empty path, so the new point sits on top of
    /// the end and adds no length.
    /// </summary>
    public void AddPoint()
    {
        Vector3 last = Vector3.zero;

        if (points.size >= 1)
        {
            last = points[points.size - 1];
        }

        points.Add(last);
        Recalculate();
    }

    public void AddPoint(Vector3 point)
    {
        points.Add(point);
    }

    public void Recalculate()
    {
        if (points.size == 0)
        {
            length = 0.0f;
            return;
        }

        float newLength = 0;
        Vector3 p0, p1;
        for (int i = 1; i < points.size; ++i)
        {
            p0 = points[i - 1];
            p1 = points[i];
            newLength += Mathf.Sqrt(PhysicsUtil.DistanceSquare(p1, p0));
        }

        length = newLength;
    }

    public void Clear()
    {
        points = new BetterList<Vector3>();
        length = 0;
    }

    /// <summary>
    /// In Self space the world position is first brought into local space, so z is measured along
    /// the path's local axis.
    /// </summary>
    public Vector3 GetPointOnZ(Vector3 pos)
    {
        if (Space.Self == space)
        {
            pos = transform.InverseTransformPoint(pos);
        }

        return GetPointOnZ(pos.z);
    }
    /// <summary>
    /// Expects z to increase along the points, and values at or beyond either end clamp to that end
    /// point. Otherwise the first segment that spans zPos is interpolated: for example, a segment
    /// from z 2 to z 6 with zPos 3 gives t = 0.25.
    /// </summary>
    public Vector3 GetPointOnZ(float zPos)
    {
        if (zPos <= StartPoint.z)
        {
            return ConvertToWorld(StartPoint);
        }

        if (zPos >= EndPoint.z)
        {
            return ConvertToWorld(EndPoint);
        }

        Vector3 p0, p1;
        for (int i = 1; i < points.size; ++i)
        {
            p0 = points[i - 1];
            p1 = points[i];

            if (p0.z <= zPos && p1.z >= zPos)
            {
                return ConvertToWorld(Vector3.Lerp(p0, p1, (zPos - p0.z) / (p1.z - p0.z)));
            }
        }

        return Vector3.zero;
    }

    private Vector3 ConvertToWorld(Vector3 p)
    {
        if (Space.Self == space)
        {
            return transform.TransformPoint(p);
        }

        return p;
    }

    /// <summary>
    /// t is a fraction of Length, so this relies on Length being current. The value val = t *
    /// length is walked through the segments. For example, segments of 3 and 4 (length 7) with t
    /// 0.5 give val 3.5. That passes the first segment, leaving 0.5, which lands 0.5 / 4 = 0.125 of
    /// the way along the second.
    /// </summary>
    public Vector3 GetPosition(float t)
    {
        if (t <= 0)
        {
            return ConvertToWorld(StartPoint);
        }

        if (t >= 1)
        {
            return ConvertToWorld(EndPoint);
        }

        Vector3 p0, p1;
        float step, val;
        val = t * length;
        for (int i = 1; i < points.size; ++i)
        {
            p0 = points[i - 1];
            p1 = points[i];
            step = Vector3.Distance(p1, p0);
            if (val <= step)
            {
                return ConvertToWorld(Vector3.Lerp(p0, p1, val / step));
            }

            val -= step;
        }

        return Vector3.zero;
    }

    /// <summary>
    /// Shifts every point by direction in the stored space. The length does not change, so no
    /// recalculation is needed.
    /// </summary>
    public void Move(Vector3 direction)
    {
        for (int i = 0; i < points.size; ++i)
        {
            Vector3 point = points[i];
            point += direction;
            points[i] = point;
        }
    }

    /// <summary>
    /// Picks a value in [min, max] with Unity's shared generator and only stores it for readers of
    /// Target and TargetSet.
    /// </summary>
    public void SetNextTarget(float min, float max)
    {
        pathTarget = UnityEngine.Random.Range(min, max);
        targetSet = true;
    }

    private void OnDrawGizmos()
    {
        if (null == points || 0 == points.size)
        {
            return;
        }

        // Sets the gizmo matrix to match the stored space, so Self-space points are drawn where
        // they sit in the world.
        if (Space.Self == space)
        {
            Gizmos.matrix = transform.localToWorldMatrix;
        }

        Gizmos.color = Color.green;
        Vector3 p0, p1;
        for (int i = 1; i < points.size; ++i)
        {
            p0 = points[i - 1];
            p1 = points[i];
            Gizmos.DrawLine(p0, p1);
        }
    }
}
