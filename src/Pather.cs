/*
 * Generates branching lanes inside a box of the given size, starting at this object's position.
 * The box is cut into equal slices along z, and each slice gives every open path one step. Each
 * path heads for a random target a few slices ahead, moving an equal share of the x gap per slice.
 * On a given slice a path may instead end, get pulled toward another path until they merge, or
 * split off a new path from its end. The results are stored in the serialized paths list and drawn
 * as cyan lines.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Pather : MonoBehaviour
{
    [SerializeField] private Vector3 size;

    [SerializeField] private int minPaths = 1;
    [SerializeField] private int maxPaths = 3;
    
    [SerializeField] private int minStepsTarget = 2;
    [SerializeField] private int maxStepsTarget = 4;
    [SerializeField] private int sections = 10;

    [SerializeField] private float minSectionSize = 1f;
    [SerializeField] private float maxSectionSize = 3f;
    [SerializeField] private float maxPathTravel = 15f;

    [SerializeField] private float deadEndPathChance = 0.25f;
    [SerializeField] private float splitChance = 0.25f;
    [SerializeField] private float combineChance = 0.25f;

    [SerializeField] private List<PatherPath> paths;

    /// <summary>
    /// Length of one slice: a size.z of 100 with 10 sections gives slices of 10.
    /// </summary>
    private float SectionLength { get { return size.z / sections; } }
    private const int MaxConvergeAttempts = 10;
    private const int MaxLoopAttempts = 100;

    /// <summary>
    /// Clearing the list and restarting the id counter means each run replaces the previous result.
    /// </summary>
    [ContextMenu("Generate Paths 2")]
    public void GeneratePaths2()
    {
        var pos = transform.position;

        float sectLength = size.z / sections;
        Vector3 sectionSize = new Vector3(size.x, size.y, sectLength);

        paths.Clear();
        pathCount = 0;
        PatherPath firstPath = new PatherPath(pathCount++);
        // The first path is seeded with two size-1 points, one slice behind the origin and one at
        // it, and it picks its first target before any slice runs.
        firstPath.Add(new Vector3(pos.x, pos.y, pos.z - sectLength), 1f);
        firstPath.Add(pos, 1f);
        GenerateNextPoint(firstPath);
        paths.Add(firstPath);

        for (int i = 0; i < sections; i++)
        {
            var sectionPosition = pos;
            sectionPosition.z += (i * sectLength);
            GenerateSectionPaths2(sectionPosition, sectionSize);
        }
    }

    /// <summary>
    /// Processes one slice by collecting the paths not yet ended and giving each of them at most
    /// one action. The size parameter hides the field, so here it is the slice's extent, not the
    /// box's.
    /// </summary>
    private void GenerateSectionPaths2(Vector3 pos, Vector3 size)
    {
        List<PatherPath> availablePaths = new List<PatherPath>();
        foreach (var p in paths)
        {
            if (!p.ended)
            {
                // Paths split off during this loop are not in availablePaths, so they first act in
                // the next slice.
                p.available = true;
                availablePaths.Add(p);
            }
        }

        int numPaths = availablePaths.Count;
        Vector3 nextPos = pos;
        nextPos.z += size.z;

        foreach (var p in availablePaths)
        {
            if (!p.available) { continue; }

            bool skipMovement = false;

            // Ending and combining are tried only while more than minPaths paths are live, and
            // each uses its own roll. With both chances at 0.25, a path combines with probability
            // 0.75 × 0.25 ≈ 0.19.
            if (numPaths > minPaths && UnityEngine.Random.value < deadEndPathChance)
            {
                // end path
                p.ended = true;
                p.available = false;
                --numPaths;
                skipMovement = true;
            }
            else if (numPaths > minPaths && UnityEngine.Random.value < combineChance)
            {
                PatherPath combinedPath = null;
                // attempt to find a combine target and set it
                if (GetCombinePath(availablePaths, p, out combinedPath))
                {
                    p.combineTarget = combinedPath;
                    PullPathToward(p.combineTarget, p);
                    skipMovement = true;
                }
            }
            else if (null != p.combineTarget)
            {
                if (p.combineTarget.ended)
                {
                    p.combineTarget = null;
                }
                else
                {
                    PullPathToward(p.combineTarget, p);
                    skipMovement = true;
                }
            }

            if (!skipMovement)
            {
                MoveTowardsTarget(p);

                p.available = false;
                // decide if we should split
                if (numPaths < maxPaths && UnityEngine.Random.value < splitChance)
                {
                    PatherPath pSplit = new PatherPath(pathCount++);
                    pSplit.Add(p.EndPoint, p.EndPointSize);

                    GenerateNextPoint(pSplit);
                    paths.Add(pSplit);
                    ++numPaths;
                }
            }
        }
    }

    /// <summary>
    /// Only the x gap is measured. Within maxPathTravel, the path snaps onto the target's end
    /// point, copies its size and ends, which merges it into the target. Otherwise it lerps by
    /// maxPathTravel / gap in x, y and z alike, so a gap of 30 with a travel of 15 moves halfway,
    /// and it takes a new random size.
    /// </summary>
    public void PullPathToward(PatherPath target, PatherPath path)
    {
        Vector3 pointT = target.EndPoint;
        Vector3 pointP = path.EndPoint;
        float dist = Mathf.Abs(pointT.x - pointP.x);
        if (dist <= maxPathTravel)
        {
            path.Add(pointT, target.EndPointSize);
            path.ended = true;
        }
        else
        {
            float fraction = maxPathTravel / dist;
            Vector3 nextPoint = Vector3.Lerp(pointP, pointT, fraction);
            path.Add(nextPoint, GetRandomSize());
        }
    }

    private float GetRandomSize()
    {
        return UnityEngine.Random.Range(minSectionSize, maxSectionSize);
    }

    /// <summary>
    /// Returns a random x within maxPathTravel of x, clamped to the half-width. At x = 40 with a
    /// width of 100 and a travel of 15, the range is 25 to 50.
    /// </summary>
    private float GetNextX(float x)
    {
        float halfX = size.x * 0.5f;
        float minX = Mathf.Max(-halfX, x - maxPathTravel);
        float maxX = Mathf.Min(halfX, x + maxPathTravel);
        return UnityEngine.Random.Range(minX, maxX);
    }

    /// <summary>
    /// Draws two distinct random paths until at least one of them is available, giving up after
    /// MaxLoopAttempts rounds. A list with fewer than two entries returns false with both outputs
    /// null.
    /// </summary>
    private bool GetCombinePaths(List<PatherPath> availablePaths, out PatherPath retPathA, out PatherPath retPathB)
    {
        if (availablePaths.Count >= 2)
        {
            PatherPath pathA, pathB;

            int loopCount = 0;
            do
            {
                do
                {
                    int idxA = UnityEngine.Random.Range(0, availablePaths.Count);
                    int idxB = UnityEngine.Random.Range(0, availablePaths.Count);
                    pathA = availablePaths[idxA];
                    pathB = availablePaths[idxB];
                }
                while (pathA == pathB);

                if (pathA.available || pathB.available)
                {
                    break;
                }
            } while (loopCount++ < MaxLoopAttempts);

            if (loopCount < MaxLoopAttempts)
            {
                retPathA = pathA;
                retPathB = pathB;
                return true;
            }
        }

        retPathA = null;
        retPathB = null;
        return false;
    }

    /// <summary>
    /// Runs the same search with pathA fixed, accepting any other path that has not ended. The list
    /// holds paths that were open when the slice began, but some may have ended earlier in the
    /// slice.
    /// </summary>
    private bool GetCombinePath(List<PatherPath> availablePaths, PatherPath pathA, out PatherPath retPathB)
    {
        if (availablePaths.Count >= 2)
        {
            PatherPath pathB;

            int loopCount = 0;
            do
            {
                do
                {
                    int idxB = UnityEngine.Random.Range(0, availablePaths.Count);
                    pathB = availablePaths[idxB];
                } while (pathA == pathB);

                if (!pathB.ended)
                {
                    break;
                }
            } while (loopCount++ < MaxLoopAttempts);

            if (loopCount < MaxLoopAttempts)
            {
                retPathB = pathB;
                return true;
            }
        }

        retPathB = null;
        return false;
    }

    /// <summary>
    /// The counter is static, so all Pather instances share it, and GeneratePaths2 resets it to 0.
    /// </summary>
    private static int pathCount = 0;

    /// <summary>
    /// The integer Random.Range excludes its max, so the target lies minStepsTarget to
    /// maxStepsTarget − 1 slices ahead, which is 2 or 3 with the defaults. The target's x is random
    /// within maxPathTravel per step of the end point, clamped to the box.
    /// </summary>
    private void GenerateNextPoint(PatherPath path)
    {
        var prevPoint = path.EndPoint;
        int numSteps = UnityEngine.Random.Range(minStepsTarget, maxStepsTarget);
        Vector3 targetPoint = prevPoint;
        targetPoint.z += (numSteps * SectionLength);

        float halfX = size.x * 0.5f;
        float minX = Mathf.Clamp(prevPoint.x - maxPathTravel * numSteps, -halfX, halfX);
        float maxX = Mathf.Clamp(prevPoint.x + maxPathTravel * numSteps, -halfX, halfX);
        targetPoint.x = UnityEngine.Random.Range(minX, maxX);

        path.targetPoint = targetPoint;
        path.targetSteps = numSteps;
    }

    public void MoveTowardsTarget(PatherPath path)
    {
        if(0 >= path.targetSteps) { return; }

        // On the last step the path lands exactly on its target and immediately picks the next
        // one.
        if(1 == path.targetSteps)
        {
            path.Add(path.targetPoint, GetRandomSize());
            GenerateNextPoint(path);
            return;
        }

        Vector3 prevPoint = path.EndPoint;
        Vector3 targetPt = path.targetPoint;

        Vector3 nextPoint = prevPoint;
        // Each step covers an equal share of the remaining x gap: 12 left over 3 steps moves 4 now
        // and leaves 8 over 2.
        nextPoint.x += (targetPt.x - prevPoint.x) / path.targetSteps;
        nextPoint.z += SectionLength;

        path.Add(nextPoint, GetRandomSize());
        
        --path.targetSteps;
    }

    /// <summary>
    /// The box is centered half its depth ahead of this object because paths run forward in z from
    /// its position.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        var pos = transform.position;
        pos.z += (size.z * 0.5f);
        Gizmos.DrawWireCube(pos, size);
        
        foreach (var path in paths)
        {
            if (path.hide) { continue; }

            if (path.points.Count >= 2)
            {
                for(int i = 1; i < path.points.Count; ++i)
                {
                    var p0 = path.points[i - 1];
                    var p1 = path.points[i];
                    Gizmos.color = Color.cyan;
                    Gizmos.DrawLine(p0, p1);
                }
            }
        }
    }
}
