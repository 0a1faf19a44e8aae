/*
 * Play Games identifiers for the distance leaderboard and for each achievement, gathered as named
 * string constants. Because they are const, each value is compiled into every place that reads it,
 * so code that refers to a changed ID must be rebuilt before the new value takes effect.
 */
using UnityEngine;

public static class GPGSIds
{
    /// <summary>
    /// This is the only leaderboard ID in the class; every constant after it names an achievement.
    /// </summary>
    public const string leaderboard_distance = "YOUR_LEADERBOARD_ID_DISTANCE";
    public const string achievement_nut_of_ultimate_value = "YOUR_ACHIEVEMENT_ID_NUT_OF_ULTIMATE_VALUE";
    public const string achievement_ultimate_glider = "YOUR_ACHIEVEMENT_ID_ULTIMATE_GLIDER";
    public const string achievement_deez_nuts = "YOUR_ACHIEVEMENT_ID_DEEZ_NUTS";
    public const string achievement_allergic_to_nuts = "YOUR_ACHIEVEMENT_ID_ALLERGIC_TO_NUTS";
    public const string achievement_uae_got_nothin = "YOUR_ACHIEVEMENT_ID_UAE_GOT_NOTHIN";
    public const string achievement_face_palm = "YOUR_ACHIEVEMENT_ID_FACE_PALM";
    public const string achievement_shopping_spree = "YOUR_ACHIEVEMENT_ID_SHOPPING_SPREE";
    public const string achievement_gawker = "YOUR_ACHIEVEMENT_ID_GAWKER";
    public const string achievement_all_the_things = "YOUR_ACHIEVEMENT_ID_ALL_THE_THINGS";
    public const string achievement_explody_pants = "YOUR_ACHIEVEMENT_ID_EXPLODY_PANTS";
    public const string achievement_avian_flu = "YOUR_ACHIEVEMENT_ID_AVIAN_FLU";
    public const string achievement_the_bees_knees = "YOUR_ACHIEVEMENT_ID_THE_BEES_KNEES";
    public const string achievement_too_nuts_too_furious = "YOUR_ACHIEVEMENT_ID_TOO_NUTS_TOO_FURIOUS";
    public const string achievement_sticky_situation = "YOUR_ACHIEVEMENT_ID_STICKY_SITUATION";
    public const string achievement_telluride_ride = "YOUR_ACHIEVEMENT_ID_TELLURIDE_RIDE";
    public const string achievement_im_buyn = "YOUR_ACHIEVEMENT_ID_IM_BUYN";
}
