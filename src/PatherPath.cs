/*
 * Holds the data for one generated path: parallel lists of points and sizes, plus the flags and
 * target that Pather uses during generation. Add and Clear keep the two lists the same length.
 * EndPoint and EndPointSize return the last entry, or zero on an empty path. PatherSegment
 * describes a single segment with a width at each end and links to its neighbours.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PatherPath
{
    public int id;
    public bool ended;
    /// <summary>
    /// Pather resets this each slice; it is true while the path may still act in that slice.
    /// </summary>
    public bool available;
    public bool hide;
    /// <summary>
    /// The path this one is being pulled toward until they merge.
    /// </summary>
    public PatherPath combineTarget;
    public Vector3 targetPoint;
    /// <summary>
    /// The number of slices left before targetPoint is reached.
    /// </summary>
    public int targetSteps;
    public List<Vector3> points = new List<Vector3>();
    public List<float> sizes = new List<float>();

    public PatherPath(int id)
    {
        this.id = id;
    }

    public Vector3 EndPoint
    {
        get
        {
            if(points.Count > 0)
            {
                return points[points.Count - 1];
            }
            return Vector3.zero;
        }
    }

    public float EndPointSize
    {
        get
        {
            if (sizes.Count > 0)
            {
                return sizes[sizes.Count - 1];
            }
            return 0f;
        }
    }

    public void Clear()
    {
        points.Clear();
        sizes.Clear();
    }

    public void Add(Vector3 point, float size)
    {
        points.Add(point);
        sizes.Add(size);
    }
}

[Serializable]
public class PatherSegment
{
    public PatherSegment prev;
    public PatherSegment next;
    public Vector3 startPoint;
    public Vector3 endPoint;
    public float startWidth;
    public float endWidth;
    public bool ended;

    public PatherSegment() { }

    public PatherSegment(Vector3 startPoint, Vector3 endPoint, float startWidth, float endWidth)
    {
        this.startPoint = startPoint;
        this.endPoint = endPoint;
        this.startWidth = startWidth;
        this.endWidth = endWidth;
    }

    public PatherSegment(PatherSegment prev, PatherSegment next, Vector3 startPoint, Vector3 endPoint, float startWidth, float endWidth)
    {
        this.prev = prev;
        this.next = next;
        this.startPoint = startPoint;
        this.endPoint = endPoint;
        this.startWidth = startWidth;
        this.endWidth = endWidth;
    }

    /// <summary>
    /// Continues from prev by copying prev's end point and width as the start, so a null prev
    /// throws. This constructor does not set prev.next.
    /// </summary>
    public PatherSegment(PatherSegment prev, Vector3 endPoint, float endWidth)
    {
        this.prev = prev;
        this.startPoint = prev.endPoint;
        this.startWidth = prev.endWidth;
        this.endPoint = endPoint;
        this.endWidth = endWidth;
    }
}
