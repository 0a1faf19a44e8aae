/*
 * Marks an object that lanes and spawns must keep clear of: a circle of Radius around it on the
 * ground plane (x and z), or a sphere in 3d.
 */
using UnityEngine;

public class PathItem : MonoBehaviour
{
    [SerializeField]
    private float radius = 1f;

    public float Radius { get { return radius; } }
    public Vector3 Position { get { return transform.position; } }

    public Vector2 Position2d
    {
        get
        {
            Vector3 position = transform.position;
            return new Vector2(position.x, position.z);
        }
    }
}
