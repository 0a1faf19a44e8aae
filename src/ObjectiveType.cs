/*
 * Every kind of objective the game tracks, grouped by distance, nuts, power-ups, fly-throughs,
 * near misses, hazards hit, collisions and store activity.
 */
using UnityEngine;

public enum ObjectiveType
{
    /// <summary>
    /// Invalid is set to -1, so Distance becomes 0 and each later member counts up by one.
    /// Inserting a member renumbers everything after it, which changes the meaning of values that
    /// Unity stored as integers.
    /// </summary>
    Invalid = -1,

    Distance,
    DistanceWithoutNuts,
    Time,
    GamesPlayed,
    ObjectiveCompleted,
    NutsCollected,
    NutsValue,
    GoldNutsCollected,
    GoldNutCombo,
    RoseNutCollected,
    PowerUpCollected,
    JetpackCollected,
    MagnetCollected,
    SlowEffectCollected,
    MidasNutCollected,
    CrashHelmetCollected,
    FlyThrough,
    GondolaFlyThrough,
    SubwayFlyThrough,
    TruckFlyThrough,
    DesertArchFlyThrough,
    NearMisses,
    TreeNearMisses,
    LavaNearMisses,
    OwlNearMisses,
    CityNearMisses,
    StalactiteNearMisses,
    CactiNearMisses,
    RadiationBarrelNearMisses,
    MineCartNearMisses,
    OilFallNearMisses,
    DynamiteBalloonNearMisses,
    SpiderWebsHit,
    BeehivesHit,
    Collisions,
    CollisionTree,
    CollisionBridge,
    CollisionRock,
    CollisionBarrel,
    CollisionDynamite,
    CollisionOwl,
    Purchases,
    PurchaseUpgrade,
    PurchaseCosmetic,
    PurchaseBoost,
    SpendNuts,
    OpenStore,
}
