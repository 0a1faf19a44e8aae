/// <summary>
/// Makes short text seeds and turns them into repeatable System.Random generators.
/// </summary>
public static class SeedUtil
{
    private const int SeedLength = 8;

    public static string GenerateSeed(int length = SeedLength)
    {
        string seed = System.Guid.NewGuid().ToString();
        if (0 < length)
        {
            // Keeps the first length characters of a GUID string, which is 36 characters long with
            // hyphens. A length above 36 makes Remove throw, and a length of 0 or less keeps the
            // whole GUID.
            seed = seed.Remove(length);
        }

        return seed;
    }

    public static System.Random CreateRandom(string seed)
    {
        return new System.Random(seed.GetHashCode());
    }

    public static float Range(System.Random random, float min, float max)
    {
        // With no generator, this falls back to Unity's shared random state.
        if (null != random)
        {
            float range = max - min;
            return min + ((float)random.NextDouble() * range);
        }

        return UnityEngine.Random.Range(min, max);
    }
}
