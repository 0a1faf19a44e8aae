/*
 * Bends an object's height to the level's ground shape every frame, using the slope, curve and
 * curve modifier from the scene's GameLevelManager. Prep records a base position and fetches the
 * level manager and player from the GameScene singleton once; the base is the player's position
 * when usePlayerPosition is set and a player exists. Update then rewrites y from z while the
 * manager is known. Toggle switches between curved and flat height, and SetY changes the base
 * height and returns the resulting y without moving the object.
 */
using UnityEngine;
using ObleDor.Core.Data;

public class FollowLevelCurve : MonoBehaviour
{
    private GameLevelManager gameLevelManager;
    private PlayerEntity playerEntity;

    [SerializeField] private bool usePlayerPosition = true;

    private Vector3 basePosition;
    private Transform cachedTransform;

    private bool followCurve = true;

    public Vector3 BasePosition => basePosition;

    private void Awake()
    {
        cachedTransform = transform;
        Prep();
    }

    private void Update()
    {
        if (null != gameLevelManager)
            CurvePosition();
    }

    public void Prep()
    {
        // The transform's own position comes first, so the base has a value even when no player is
        // found.
        basePosition = transform.position;

        // The lookup runs only while the manager is unknown, so later Prep calls reuse it.
        if (null == gameLevelManager && null != Singleton<GameScene>.Instance)
        {
            gameLevelManager = Singleton<GameScene>.Instance.GameLevelManager;
            playerEntity = Singleton<GameScene>.Instance.PlayerManager.PlayerEntity;
        }

        if (usePlayerPosition && null != playerEntity)
            basePosition = playerEntity.CachedTransform.position;

        if (null != gameLevelManager)
            CurvePosition();
    }

    private void CurvePosition()
    {
        Vector3 newPos = cachedTransform.position;

        if (followCurve)
        {
            // Example: z 10, modifier 0.1, slope 0.5, curve 2, base y 1 gives curveDistance 1 and
            // y = 1 + 5 + 2 = 8.
            float curveDistance = newPos.z * gameLevelManager.CurveModifier;

            newPos.y = basePosition.y + (newPos.z * gameLevelManager.GroundSlope) +
                       (curveDistance * curveDistance * gameLevelManager.GroundCurve);
        }
        else
        {
            newPos.y = basePosition.y;
        }

        cachedTransform.position = newPos;
    }

    public void Toggle(bool enabled)
    {
        followCurve = enabled;
    }

    public float SetY(float y)
    {
        basePosition.y = y;

        // Uses the current x and z but only returns y; the transform is left where it is.
        Vector3 newPos = transform.position;

        if (followCurve)
        {
            float curveDistance = newPos.z * gameLevelManager.CurveModifier;

            newPos.y = basePosition.y + (newPos.z * gameLevelManager.GroundSlope) +
                       (curveDistance * curveDistance * gameLevelManager.GroundCurve);
        }
        else
        {
            newPos.y = basePosition.y;
        }

        return newPos.y;
    }
}
