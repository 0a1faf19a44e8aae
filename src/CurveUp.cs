/*
 * Lifts an object as the player comes near: within range along z it rises at a speed that grows
 * with the square of how close the player is, so its path curves upward.
 */
using UnityEngine;

[System.Serializable]
public class CurveUp
{
    [SerializeField]
    private float range = 40f;

    [SerializeField]
    private float riseSpeed = 8f;

    public Vector3 GetPosition(Vector3 self, Vector3 player)
    {
        float closeness = 1f - Mathf.Clamp01((self.z - player.z) / range);
        self.y += riseSpeed * closeness * closeness * Time.deltaTime;
        return self;
    }
}
