/*
 * Authoring data for a layout of nut spawn points. Each point has a local position, a type
 * preference, a spin flag and a scale, and the list is exposed through SpawnPoints. In the editor
 * every point is drawn in this object's local space, colored by its preference. A point is drawn
 * as a wire sphere, or as a wire mesh scaled by nutScale when a nut mesh is assigned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Random = UnityEngine.Random;

public class NutCollectablePattern : MonoBehaviour
{
    [Serializable]
    public class SpawnPoint
    {
        public NutCollectable.SpawnPreference preference;
        public Vector3 position = Vector3.zero;

        public bool allowSpin = true;
        public float nutScale = 1f;
    }

    [SerializeField] private Mesh nutMesh;
    [SerializeField] private List<SpawnPoint> spawnPoints = new List<SpawnPoint>();

    // Gizmos
    private const float gizmoRadius = 2.8f;
    private readonly Color defaultColor = new Color(1f, 1f, 1f, 1f);
    /// <summary>
    /// Points forced to standard nuts draw orange and points forced to gold draw yellow, which sets
    /// them apart from the white unforced points.
    /// </summary>
    private readonly Color forceStandardColor = new Color(0.929411765f, 0.556862745f, 0f, 1f);
    private readonly Color forceGoldColor = new Color(1f, 0.905882353f, 0.278431373f, 1f);
    private readonly Vector3 nutGizmoScale = new Vector3(0.82f, 0.82f, 0.82f);
    private readonly Quaternion nutGizmoRotation = Quaternion.identity;

    public List<SpawnPoint> SpawnPoints { get { return spawnPoints; } }

    private void OnDrawGizmos()
    {
        if (null == spawnPoints || 0 == spawnPoints.Count) { return; }

        // With the local-to-world matrix applied, moving or rotating the pattern carries every
        // gizmo along with it.
        Gizmos.matrix = transform.localToWorldMatrix;
        foreach (var sp in spawnPoints)
        {
            switch (sp.preference)
            {
                case NutCollectable.SpawnPreference.None:
                    {
                        Gizmos.color = defaultColor;
                    }
                    break;
                case NutCollectable.SpawnPreference.Standard:
                    {
                        Gizmos.color = forceStandardColor;
                    }
                    break;
                case NutCollectable.SpawnPreference.Gold:
                    {
                        Gizmos.color = forceGoldColor;
                    }
                    break;
                default:
                    {
                        Gizmos.color = Color.magenta;
                    }
                    break;
            }

            if (null == nutMesh)
            {
                Gizmos.DrawWireSphere(sp.position, NutCollectablePattern.gizmoRadius);
            }
            else
            {
                // The mesh gizmo scale is 0.82 times nutScale, so a point with nutScale 2 draws at
                // 1.64.
                Gizmos.DrawWireMesh(nutMesh, sp.position, nutGizmoRotation, nutGizmoScale * sp.nutScale);
            }
        }
    }
}
