/*
 * Obstacle kinds for near misses; Invalid comes first, so its value is 0.
 */
using UnityEngine;

public enum NearMissType
{
    Invalid,
    Tree,
    Lava,
    Owl,
    City,
    Stalactite,
    Cactus,
    RadiationBarrel,
    MineCart,
    OilFall,
    DynamiteBalloon,
}
