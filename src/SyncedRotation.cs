/*
 * Each frame copies a named rotation from the scene's SyncedRotationMaster, so all objects sharing
 * the name turn in step. Only the first registration of a name sets its axis and speed. With no
 * GameScene instance the component disables itself.
 */
using UnityEngine;
using ObleDor.Core.Data;

/// <summary>
/// Sync rotations to one place.
/// </summary>
public class SyncedRotation : MonoBehaviour
{
    #region Variables

    [SerializeField]
    private string rotationName = null;
    private SyncedRotationMaster master = null;

    [SerializeField]
    private Vector3 axis = Vector3.up;

    [SerializeField]
    private float speed = 10.0f;
    #endregion

    #region Monobehavior Events

    void Start()
    {
        if (null != Singleton<GameScene>.Instance)
        {
            master = Singleton<GameScene>.Instance.SyncedRotationMaster;
            master.Add(rotationName, axis, speed);
        }

        else
        {
            enabled = false;
        }
    }

    void Update()
    {
        if(null != master)
        {
            transform.rotation = master.GetRotation(rotationName);
        }
    }
    #endregion
}
