/*
 * Keeps one rotation per name and advances each one every frame about its axis at its speed in
 * degrees per second. Readers fetch rotations by name, and an unknown name gives identity.
 */
using UnityEngine;
using System.Collections.Generic;

public class SyncedRotationMaster : MonoBehaviour
{
    #region Classes

    /// <summary>
    /// Stores data on managed rotation
    /// </summary>
    public class ManagedRotation
    {
        public Vector3 axis;
        public float speed;
        public Quaternion rotation;

        public ManagedRotation(Vector3 axis, float speed)
        {
            this.axis = axis;
            this.speed = speed;

            rotation = Quaternion.identity;
        }
    }
    #endregion

    #region Variables

    private Dictionary<string, ManagedRotation> rotations = new Dictionary<string, ManagedRotation>();
    #endregion

    #region Monobehavior Events

    void Update()
    {
        // Advance each stored rotation by its speed around its axis, using this transform to compute it.
        foreach (ManagedRotation rotation in rotations.Values)
        {
            // Each rotation is loaded into this transform, turned with Rotate in its own local
            // frame, and read back, so afterwards this transform holds the last rotation
            // processed.
            transform.rotation = rotation.rotation;
            transform.Rotate(rotation.axis, rotation.speed * Time.deltaTime);
            rotation.rotation = transform.rotation;
        }
    }
    #endregion

    public Quaternion GetRotation(string rotationName)
    {
        if (rotations.ContainsKey(rotationName))
        {
            return rotations[rotationName].rotation;
        }

        return Quaternion.identity;
    }

    public void Add(string rotationName, Vector3 axis, float speed)
    {
        // A repeated name is ignored, so the first axis and speed registered for it stay in use.
        if (!rotations.ContainsKey(rotationName))
        {
            rotations.Add(rotationName, new ManagedRotation(axis, speed));
        }
    }
}
