/*
 * Generates lanes of waypoints ahead of the player, which CollectableSpawner follows. Init adds
 * numPaths LinearPath components, each starting as a straight segment initalForwardPath long.
 * After that, LateUpdate scrolls every lane back by the player's forward travel each frame. It
 * also drops segments behind this object's Z and extends each lane toward the last level section
 * within its own strip. New points move sideways no more than the player could steer over that
 * distance, and are nudged until the section reports a clear line from the previous point.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Generator;
using ObleDor.Core.Data;

public class LevelPath : MonoBehaviour
{
    [SerializeField]
    private GameLevelManager gameLevelManager;
    [SerializeField]
    private int numPaths = 1;
    /// <summary>
    /// x is the total width shared among lanes; y is only used for the gizmo's depth.
    /// </summary>
    [SerializeField]
    private Vector2 size;
    [SerializeField]
    private float pathSeparation;
    [SerializeField]
    private float initalForwardPath = 100f;
    /// <summary>
    /// Share of the player's horizontal speed used when limiting each point's sideways step, so
    /// lanes need slightly less than full steering.
    /// </summary>
    [SerializeField, Range(0f, 1f)]
    private float horizontalSpeedPercent = 0.95f;
    /// <summary>
    /// Range of Z distances between consecutive points.
    /// </summary>
    [SerializeField]
    private Vector2 randomDistance;

    private PlayerEntity playerEntity;
    private float forwardSpeed;
    private float horizontalSpeed;
    private LinearPath[] paths;
    private float pathWidth;
    private Transform cachedTransform;

    /// <summary>
    /// Upper bound on nudges per point before the point is accepted anyway.
    /// </summary>
    private const int MaxLineTest = 100;

    public float HalfSizeX
    {
        get
        {
            return this.size.x * 0.5f;
        }
    }

    public float HalfSizeZ
    {
        get
        {
            return this.size.y * 0.5f;
        }
    }

    public LinearPath[] Paths
    {
        get
        {
            return this.paths;
        }
    }
    private void Awake()
    {
        this.cachedTransform = base.transform;
        // Disabled until Init sets the player and creates the lanes.
        this.enabled = false;
    }

    public void Init()
    {
        this.playerEntity = Singleton<GameScene>.Instance.PlayerManager.PlayerEntity;
        var startPoint = this.cachedTransform.position;
        Vector3 pathStart = startPoint;
        startPoint.z += this.initalForwardPath;
        Vector3 pathEnd = startPoint;
        this.paths = new LinearPath[this.numPaths];
        for (int i = 0; i < this.numPaths; i++)
        {
            // Every lane is a component on this GameObject and all lanes begin on the same two
            // points.
            LinearPath linearPath = base.gameObject.AddComponent<LinearPath>();
            linearPath.Space = Space.World;
            this.paths[i] = linearPath;
            linearPath.AddPoint(pathStart);
            linearPath.AddPoint(pathEnd);
            linearPath.Recalculate();
        }
        if (0 < numPaths)
        {
            // Strip width per lane: size 30, separation 3 and 3 lanes give (30 - 6) / 3 = 8.
            this.pathWidth = (this.size.x - this.pathSeparation * (this.numPaths - 1)) / this.numPaths;
        }
        this.enabled = true;
    }

    private void LateUpdate()
    {
        forwardSpeed = playerEntity.Locked ? 0f : playerEntity.UnmodifiedSpeed;
        horizontalSpeed = playerEntity.Locked ? 0f : playerEntity.HorizontalSpeed * horizontalSpeedPercent;
        float moveDistance = forwardSpeed * Time.deltaTime;
        Vector3 delta = new Vector3(0f, 0f, -moveDistance);
        // Strips are laid left to right; for the example above lane 0 spans x-15 to x-7, lane 1
        // x-4 to x+4 and lane 2 x+7 to x+15.
        float leftBound = cachedTransform.position.x - HalfSizeX;
        float rightBound = leftBound + this.pathWidth;
        for (int i = 0; i < this.paths.Length; i++)
        {
            var path = this.paths[i];
            // Points move toward negative Z by the player's forward travel.
            path.Move(delta);
            CleanUp(path);
            Calculate(path, leftBound, rightBound);
            leftBound += pathWidth + pathSeparation;
            rightBound = leftBound + pathWidth;
        }
    }

    /// <summary>
    /// Removes the first point of a pair while both points are behind this object's Z, so the
    /// segment that crosses it is kept; the loop does not advance after removing because indices
    /// shift down.
    /// </summary>
    private void CleanUp(LinearPath linearPath)
    {
        int i = 1;
        float z = this.cachedTransform.position.z;
        while (i < linearPath.Count)
        {
            Vector3 lastPoint = linearPath[i - 1];
            Vector3 point = linearPath[i];
            if (lastPoint.z < z && point.z < z)
            {
                linearPath.Remove(i - 1);
                continue;
            }
            i++;
        }
    }
    
    private void Calculate(LinearPath linearPath)
    {
        Calculate(linearPath, cachedTransform.position.x - HalfSizeX, cachedTransform.position.x + HalfSizeX);
    }

    /// <summary>
    /// Sets a target lazily, then adds points while the lane ends before the last section's Z,
    /// stopping when the next point would reach that Z or land outside any section.
    /// </summary>
    private void Calculate(LinearPath linearPath, float leftBound, float rightBound)
    {
        Vector3 lastPoint = linearPath.EndPoint;
        BaseSection lastSection = gameLevelManager.LastSection;
        float lastSectionZ = (null != lastSection) ? lastSection.CachedTransform.position.z : 0f;
        if (!linearPath.TargetSet)
        {
            linearPath.SetNextTarget(leftBound, rightBound);
        }
        while (lastPoint.z < lastSectionZ)
        {
            BaseSection baseSection;
            float distance = UnityEngine.Random.Range(this.randomDistance.x, this.randomDistance.y);
            if (!((lastPoint.z + distance < lastSectionZ) && gameLevelManager.GetSectionForZPosition(lastPoint.z + distance, out baseSection)))
            {
                break;
            }
            // Sideways reach is the time to cover the distance times horizontal speed: distance 20
            // at forward speed 40 takes 0.5 s, and at horizontal speed 10 that allows 5 units
            // either way, also kept inside the strip.
            float time = distance / forwardSpeed;
            float maxHorizontalOffset = time * horizontalSpeed;
            float minX = Mathf.Max(lastPoint.x - maxHorizontalOffset, leftBound);
            float maxX = Mathf.Min(lastPoint.x + maxHorizontalOffset, rightBound);
            Vector3 point = lastPoint;
            point.z += distance;
            int attempts = 0;
            // Moves halfway toward the lane's target, then clamps to the allowed range.
            float t = 0.5f;
            float targetX = Mathf.Lerp(point.x, linearPath.Target, t);
            point.x = Mathf.Clamp(targetX, minX, maxX);
            float step = 1f;
            float startX = point.x;
            // Nudges one unit at a time in a random direction; leaving the range resets to the
            // start and reverses direction.
            float direction = UnityEngine.Random.value < 0.5f ? 1 : -1;
            do
            {
                point.x += direction * step;
                if (point.x > maxX || point.x < minX)
                {
                    point.x = startX;
                    direction *= -1f;
                }
                attempts++;
            }
            while (!baseSection.CanPathBetweenPoints(lastPoint, point) && attempts <= MaxLineTest);
            // The point is added even when the attempts ran out without a clear line.
            linearPath.AddPoint(point);
            lastPoint = point;
            // A new target is picked once the lane gets within one unit of the current one.
            if (Mathf.Abs(point.x - linearPath.Target) < 1f)
            {
                linearPath.SetNextTarget(leftBound, rightBound);
            }
            linearPath.Recalculate();
        }
    }

    /// <summary>
    /// Draws the area from this object's position forward by size.y, size.x wide.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.blue;
        var center = this.transform.position;
        center.z += HalfSizeZ;
        Gizmos.DrawWireCube(center, new Vector3(this.size.x, 1f, this.size.y));
    }
}
