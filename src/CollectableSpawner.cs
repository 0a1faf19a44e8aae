/*
 * Places nuts and other pickups ahead of the player along the lanes that LevelPath provides, and
 * can swap ordinary nuts for a replacement prefab. Init must run first: it builds one PathData per
 * lane, preloads pooled objects and enables the component. Update then subtracts the distance the
 * player covered from each lane's next-nut Z and from the shared collectable Z. Whenever such a Z
 * lies inside the generated level, GenerateNuts or GenerateCollectables spawns through Spawn into
 * the section at that Z and pushes the Z forward again. ReplaceNuts, ReplacementCoroutine and
 * EndReplacement share replacementNutPrefab and replacementRadius to convert nuts and later
 * restore them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Generator;
using ObleDor.Core.Data;
using ObleDor.Audio;

public class CollectableSpawner : MonoBehaviour
{
    /// <summary>
    /// Preload counts are handed to GameObjectPool in Init, so early spawns can come from the pool.
    /// </summary>
    [SerializeField]
    private int nutPreloadCount = 50;
    [SerializeField]
    private int goldNutPreloadCount = 10;

    [SerializeField]
    private LevelPath levelPath;
    [SerializeField]
    private GameLevelManager gameLevelManager;
    [SerializeField, Header("Nuts")]
    private NutCollectable nutPrefab;
    [SerializeField]
    private NutCollectable goldNutPrefab;
    [SerializeField]
    private float defaultNutScale = 1f;
    /// <summary>
    /// Chance, rolled each time a lane starts a new group, that the group is one pattern rather
    /// than single nuts.
    /// </summary>
    [SerializeField, Range(0f, 1f)]
    private float nutPatternSpawnChance = 0.5f;
    /// <summary>
    /// Seconds of Time.time after a pattern starts during which no lane may start another; the
    /// deadline is shared by all lanes.
    /// </summary>
    [SerializeField]
    private float nutPatternCooldown = 0.1f;
    [SerializeField]
    private NutPatternInfo[] nutPatterns;
    [SerializeField]
    private int minNutSpawnCount = 1;
    [SerializeField]
    private int maxNutSpawnCount = 3;
    /// <summary>
    /// Spacing inside a group is forward speed times groupNutTime, clamped between the two
    /// distances below: at speed 40 that is 8, raised to the minimum of 10.
    /// </summary>
    [SerializeField]
    private float groupNutTime = 0.2f;
    [SerializeField]
    private float nutGroupMinDistance = 10f;
    [SerializeField]
    private float nutGroupMaxDistance = 30f;
    /// <summary>
    /// Starting nextNutZ for every lane, so no nut is placed before this Z.
    /// </summary>
    [SerializeField]
    private float initialNutDelay = 150f;
    /// <summary>
    /// Range for the random gap added between the end of one group and the first nut of the next.
    /// </summary>
    [SerializeField]
    private float minNutDistanceSpawn = 50f;
    [SerializeField]
    private float maxNutDistanceSpawn = 150f;
    /// <summary>
    /// Compared with a roll between 0 and 100 in GetNutPrefab, so it acts as a percentage: 0.025
    /// gives about one gold nut in 4000 unforced spawns.
    /// </summary>
    [SerializeField, Range(0, 100)]
    private float goldNutChance = 0.025f;

    [SerializeField, Header("Other Collectables")]
    private CollectableInfo[] collectables;
    /// <summary>
    /// Added only to the first collectable distance in Init, delaying the first pickup.
    /// </summary>
    [SerializeField]
    private float additionalInitialCollectableSpawnDistance;
    [SerializeField]
    private float minCollectableSpawnDistance;
    [SerializeField]
    private float maxCollectableSpawnDistance;

    private float forwardSpeed;
    private PlayerEntity playerEntity;
    private List<PathData> paths;
    private int pathCount;
    /// <summary>
    /// World Z of the next non-nut pickup; one value for all lanes, with a lane picked at random on
    /// each attempt.
    /// </summary>
    private float nextCollectableSpawnDistance;
    private NutCollectable replacementNutPrefab;
    /// <summary>
    /// Negative means every eligible nut is converted at once and new nuts on spawn; zero or more
    /// means the coroutine converts nuts within a growing circle around the player.
    /// </summary>
    private float replacementRadius = -1f;
    /// <summary>
    /// Set and cleared by OnEffect; while true GetRandomCollectable returns null, but the
    /// collectable distance still advances.
    /// </summary>
    private bool disablePowerupSpawning;
    private float patternCooldownTime;
    private void Awake()
    {
        // Keeps Update from running before Init has set playerEntity and the lane list.
        this.enabled = false;
    }

    public void Init()
    {
        this.playerEntity = Singleton<GameScene>.Instance.PlayerManager.PlayerEntity;
        this.pathCount = this.levelPath.Paths.Length;
        this.paths = new List<PathData>(this.pathCount);
        for (int i = 0; i < this.pathCount; i++)
        {
            PathData pathData = new PathData();
            pathData.path = this.levelPath.Paths[i];
            pathData.nextNutZ = this.initialNutDelay;
            this.paths.Add(pathData);
        }

        this.nextCollectableSpawnDistance = UnityEngine.Random.Range(this.minCollectableSpawnDistance, this.maxCollectableSpawnDistance) + this.additionalInitialCollectableSpawnDistance;

        GameManager.EventManager.AddListener<EffectEvent>(this.OnEffect);

        // Gold nuts get their own preload count because they come from a separate prefab.
        Singleton<GameObjectPool>.Instance.Preload(nutPrefab, nutPreloadCount);
        Singleton<GameObjectPool>.Instance.Preload(goldNutPrefab, goldNutPreloadCount);

        foreach (CollectableInfo c in this.collectables)
        {
            // Each other pickup type is preloaded with one instance only.
            Singleton<GameObjectPool>.Instance.Preload(c.collectable, 1);
        }
        this.enabled = true;
    }

    private void OnDestroy()
    {
        // Only unsubscribes while the GameManager singleton is still active.
        if (Singleton<GameManager>.IsActive)
        {
            GameManager.EventManager.RemoveListener<EffectEvent>(this.OnEffect);
        }
    }

    private void Update()
    {
        // A locked player counts as zero speed, so no distance shrinks and no new Z is reached.
        this.forwardSpeed = playerEntity.Locked ? 0f : playerEntity.UnmodifiedSpeed;
        float moveDistance = forwardSpeed * Time.deltaTime;
        for (int i = 0; i < pathCount; i++)
        {
            // PathData is a class, so changes below persist in the list.
            PathData pathData = paths[i];
            pathData.nextNutZ -= moveDistance;
            this.GenerateNuts(pathData);
        }
        this.nextCollectableSpawnDistance -= moveDistance;
        this.GenerateCollectables();
    }

    private void GenerateNuts(PathData pathData)
    {
        // Loops so that several nuts can be placed in one frame when several target Z values come
        // into range.
        while (SpawnNextNut(pathData))
        {
            // A count of zero or less means the current group is done, so the nut just placed
            // starts a new group roll; at the start the count is 0, so the first nut is a single
            // one and drops the count to -1.
            if (0 >= pathData.groupSpawnRemaining)
            {
                pathData.spawnPattern = patternCooldownTime <= Time.time && UnityEngine.Random.value <= nutPatternSpawnChance;
                if (pathData.spawnPattern)
                {
                    patternCooldownTime = Time.time + nutPatternCooldown;
                }
                // A pattern group counts as one spawn because one SpawnNextNut call places the
                // whole pattern; otherwise Random.Range with ints excludes the maximum, so the +1
                // makes 1 to 3 possible for the defaults.
                pathData.groupSpawnRemaining = pathData.spawnPattern ? 1 : UnityEngine.Random.Range(minNutSpawnCount, maxNutSpawnCount + 1);
                pathData.nextNutZ += UnityEngine.Random.Range(minNutDistanceSpawn, maxNutDistanceSpawn);
            }
            else
            {
                pathData.nextNutZ += Mathf.Clamp(forwardSpeed * groupNutTime, nutGroupMinDistance, nutGroupMaxDistance);
            }
        }
    }

    private bool SpawnNextNut(PathData pathData)
    {
        LinearPath path = pathData.path;
        // A nut is placed only where both the level and this lane have been generated; otherwise
        // the Z is kept and retried next frame.
        float endPoint = Mathf.Min(this.gameLevelManager.EndPoint.z, path.EndPoint.z);
        if (pathData.nextNutZ >= endPoint)
        {
            return false;
        }
        BaseSection section;
        // Without a section at that Z nothing is placed and nextNutZ stays, so the attempt repeats
        // next frame.
        if (false == gameLevelManager.GetSectionForZPosition(pathData.nextNutZ, out section))
        {
            return false;
        }
        Vector3 position = path.GetPointOnZ(pathData.nextNutZ);
        // Nuts sit at the player's current height rather than the path's height.
        position.y = playerEntity.CachedTransform.position.y;
        // With an empty pattern array a pattern group still places a single nut.
        if (0 < nutPatterns.Length && pathData.spawnPattern)
        {
            NutPatternInfo pattern = nutPatterns[UnityEngine.Random.Range(0, nutPatterns.Length)];
            foreach (var spawnPoint in pattern.pattern.SpawnPoints)
            {
                // Pattern nuts are not moved by collision prevention, so the pattern's shape is
                // kept; each spawn point brings its own offset, scale, preference and spin flag.
                this.SpawnNut(section, position + spawnPoint.position, false, spawnPoint.nutScale, spawnPoint.preference, spawnPoint.allowSpin);
            }
        }
        else
        {
            this.SpawnNut(section, position, true, this.defaultNutScale);
        }
        // Counted even if the section refused the spawn, so groups always progress.
        pathData.groupSpawnRemaining--;
        return true;
    }

    private NutCollectable SpawnNut(BaseSection section, Vector3 position, bool preventCollision, float scale, NutCollectable.SpawnPreference spawnPreference = NutCollectable.SpawnPreference.None, bool allowSpinning = true)
    {
        NutCollectable collectable = this.Spawn(this.GetNutPrefab(spawnPreference), section, position, preventCollision) as NutCollectable;
        // On spawn only global replacement (negative radius) converts nuts; in radius mode the
        // coroutine picks up new nuts. Golden nuts are never converted.
        if (null != collectable && null != this.replacementNutPrefab && !collectable.IsGolden)
        {
            if (0f > this.replacementRadius)
            {
                this.SpawnReplacement(collectable, section, allowSpinning, scale);
            }
        }

        // Scale and spin are still set on an original that was just replaced and deactivated, so
        // EndReplacement restores it with those values.
        if (null != collectable)
        {
            collectable.Scale = scale;
            collectable.AllowSpinning = allowSpinning;
        }
        return collectable;
    }

    private NutCollectable GetNutPrefab(NutCollectable.SpawnPreference spawnPreference)
    {
        // Standard and Gold force a prefab; None, the default, falls through to the gold roll.
        switch (spawnPreference)
        {
            case NutCollectable.SpawnPreference.Standard:
                return this.nutPrefab;
            case NutCollectable.SpawnPreference.Gold:
                return this.goldNutPrefab;
        }
        if (UnityEngine.Random.Range(0f, 100f) <= this.goldNutChance)
        {
            return this.goldNutPrefab;
        }
        return this.nutPrefab;
    }

    private void GenerateCollectables()
    {
        while (this.SpawnCollectables())
        {
            // Advances by a random gap after every attempt that reached a section, including
            // attempts where no pickup was chosen.
            this.nextCollectableSpawnDistance += UnityEngine.Random.Range(this.minCollectableSpawnDistance, this.maxCollectableSpawnDistance);
        }
    }

    private bool SpawnCollectables()
    {
        // The end check uses the randomly chosen lane's end, so whether the loop continues can
        // depend on that choice.
        LinearPath path = this.paths[UnityEngine.Random.Range(0, this.paths.Count)].path;
        float endPoint = Mathf.Min(this.gameLevelManager.EndPoint.z, path.EndPoint.z);
        if (this.nextCollectableSpawnDistance >= endPoint)
        {
            return false;
        }
        BaseSection section;
        if (false == gameLevelManager.GetSectionForZPosition(this.nextCollectableSpawnDistance, out section))
        {
            return false;
        }
        Vector3 position = path.GetPointOnZ(this.nextCollectableSpawnDistance);
        // Pickups sit at height zero, unlike nuts, which use the player's height.
        position.y = 0f;
        Collectable randomCollectable = this.GetRandomCollectable();
        if (null != randomCollectable)
        {
            this.Spawn(randomCollectable, section, position, true);
        }
        return true;
    }

    private bool CanUseCollectable(CollectableInfo collectableInfo)
    {
        // Eligible only when the player's unmodified speed reaches the entry's requirement and the
        // prefab reports it can spawn.
        return playerEntity.UnmodifiedSpeed >= collectableInfo.speedRequirement && collectableInfo.collectable.CanSpawn;
    }

    /// <summary>
    /// Weighted pick over eligible entries: sum their chances, roll in that total, then subtract
    /// each chance until the roll fits. With chances 5 and 15 and a roll of 12, 12 exceeds 5,
    /// leaving 7, which fits 15, so the second entry is chosen.
    /// </summary>
    private Collectable GetRandomCollectable()
    {
        int i = 0;
        float totalChance = 0f;
        CollectableInfo collectableInfo = null;
        if (this.disablePowerupSpawning)
        {
            return null;
        }
        while (i < this.collectables.Length)
        {
            collectableInfo = this.collectables[i];
            if (this.CanUseCollectable(collectableInfo))
            {
                totalChance += collectableInfo.spawnChance;
            }
            i++;
        }
        // Totals at or below 0.001 count as no eligible pickup.
        if (0.001f >= totalChance)
        {
            Debug.Log("No random collectable found.");
            return null;
        }
        float roll = UnityEngine.Random.Range(0f, totalChance);
        i = 0;
        while (i < this.collectables.Length)
        {
            collectableInfo = this.collectables[i];
            if (this.CanUseCollectable(collectableInfo))
            {
                if (roll <= collectableInfo.spawnChance)
                {
                    return collectableInfo.collectable;
                }
                roll -= collectableInfo.spawnChance;
            }
            i++;
        }
        return null;
    }
    /// <summary>
    /// Returns null when the section disallows collectables. Otherwise it takes an instance from
    /// the pool, optionally shifts the position clear of obstacles using the instance's radius,
    /// copies the section's falling rule, registers the instance with the section and then calls
    /// Spawned.
    /// </summary>
    private Collectable Spawn(Collectable prefab, BaseSection section, Vector3 position, bool preventCollision = true)
    {
        if (section.AllowCollectablesSpawn)
        {
            Collectable collectableFromPool = Singleton<GameObjectPool>.Instance.Load(prefab);
            if (preventCollision)
            {
                position = section.PreventCollision(position, collectableFromPool.Radius, true);
            }
            collectableFromPool.FallingAllowed = section.AllowFallingCollectables;
            collectableFromPool.CachedTransform.position = position;
            section.AddCollectable(collectableFromPool, true);
            collectableFromPool.Spawned();
            return collectableFromPool;
        }
        return null;
    }

    /// <summary>
    /// A negative radius converts all existing eligible nuts immediately and leaves the prefab set,
    /// so SpawnNut converts later ones too; any other radius hands the work to
    /// ReplacementCoroutine.
    /// </summary>
    public void ReplaceNuts(NutCollectable nutReplacementPrefab, float radius)
    {
        replacementNutPrefab = nutReplacementPrefab;
        replacementRadius = radius;

        if (radius < 0)
        {
            var sections = gameLevelManager.GetSections();
            for (int i = 0; i < sections.size; i++)
            {
                var section = sections[i];
                var collectables = section.Collectables;
                for (int j = 0; j < collectables.size; j++)
                {
                    var nut = collectables[j] as NutCollectable;
                    // The activeSelf check skips deactivated nuts, including originals already
                    // replaced, so none is converted twice.
                    if (null != nut && !nut.IsGolden && nut.IsTransmutable && nut.gameObject.activeSelf)
                    {
                        SpawnReplacement(nut, section, nut.AllowSpinning, nut.Scale);
                    }
                }
            }
            return;
        }

        StartCoroutine(ReplacementCoroutine());
    }

    /// <summary>
    /// Grows the radius from 0 toward replacementRadius at 50 units per second, so a radius of 30
    /// is reached after 0.6 s. Each frame it converts eligible nuts within that distance of the
    /// player, and it stops once EndReplacement clears replacementNutPrefab.
    /// </summary>
    IEnumerator ReplacementCoroutine()
    {
        float currentRadius = 0;
        // Squared radius lets distances be compared without square roots.
        float squareRadius = currentRadius * currentRadius;
        while (null != replacementNutPrefab)
        {
            if (currentRadius < replacementRadius)
            {
                currentRadius = Mathf.MoveTowards(currentRadius, replacementRadius, Time.deltaTime * 50f);
                squareRadius = currentRadius * currentRadius;
            }
            // Player position is read every frame because the player moves while the coroutine
            // runs.
            Vector3 playerPosition = Singleton<GameScene>.Instance.PlayerManager.PlayerEntity.CachedTransform.position;

            var sections = gameLevelManager.GetSections();
            for (int i = 0; i < sections.size; i++)
            {
                var section = sections[i];
                var collectables = section.Collectables;
                for (int j = 0; j < collectables.size; j++)
                {
                    var nut = collectables[j] as NutCollectable;
                    if (null != nut && !nut.IsGolden && nut.IsTransmutable && nut.gameObject.activeSelf)
                    {
                        var playerToNut = nut.CachedTransform.position - playerPosition;
                        if (playerToNut.sqrMagnitude < squareRadius)
                        {
                            SpawnReplacement(nut, section, nut.AllowSpinning, nut.Scale);
                        }
                    }
                }
            }
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// The replacement takes the original's base position, rotation, falling rule and the given
    /// scale and spin, then keeps a link to the original before the original is deactivated;
    /// EndReplacement uses that link to restore it.
    /// </summary>
    private void SpawnReplacement(NutCollectable collectable, BaseSection section, bool allowSpinning, float scale)
    {
        NutCollectable replacement = Singleton<GameObjectPool>.Instance.Load(replacementNutPrefab);
        replacement.CachedTransform.position = collectable.BasePosition;
        replacement.CachedTransform.rotation = collectable.CachedTransform.rotation;
        replacement.Scale = scale;
        replacement.FallingAllowed = collectable.FallingAllowed;
        section.AddCollectable(replacement, true);
        replacement.Spawned();
        replacement.replacement = collectable;
        replacement.isReplacement = true;
        replacement.AllowSpinning = allowSpinning;
        collectable.gameObject.SetActive(false);
        if (null != replacement.ReplacementEffect)
        {
            GameObject effect = Singleton<GameObjectPool>.Instance.Load(replacement.ReplacementEffect);
            // The effect is parented to the section and placed at the original's current position.
            effect.transform.SetParent(section.CachedTransform, false);
            effect.transform.position = collectable.CachedTransform.position;
        }

        AudioManager.PlayAudio(collectable.TransmuteSfx);
    }

    /// <summary>
    /// Clearing the prefab stops conversion in SpawnNut and ends the coroutine at its next loop
    /// check. When not permanent, every active replacement is hidden and its original shown again;
    /// when permanent, replacements stay.
    /// </summary>
    public void EndReplacement(bool permanent)
    {
        replacementNutPrefab = null;
        if (!permanent)
        {
            var sections = gameLevelManager.GetSections();
            for (int i = 0; i < sections.size; i++)
            {
                var section = sections[i];
                var collectables = section.Collectables;
                for (int j = 0; j < collectables.size; j++)
                {
                    var nut = collectables[j] as NutCollectable;
                    if (null != nut && nut.isReplacement && nut.gameObject.activeSelf)
                    {
                        nut.replacement.gameObject.SetActive(true);
                        nut.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    private void OnEffect(EffectEvent ev)
    {
        // Only effects flagged to block powerups change the flag: a start sets it and an end
        // clears it.
        if (ev.effect.BlockPowerupSpawning)
            this.disablePowerupSpawning = ev.started;
    }

    /// <summary>
    /// spawnChance is a weight relative to other eligible entries, not an absolute percentage;
    /// speedRequirement is a minimum unmodified player speed.
    /// </summary>
    [Serializable]
    public class CollectableInfo
    {
        public Collectable collectable;
        [Range(0f, 100f)]
        public float spawnChance = 5f;
        public float speedRequirement;
    }

    [Serializable]
    public class NutPatternInfo
    {
        public NutCollectablePattern pattern;
        [Range(0f, 100f)]
        public float spawnChance = 5f;
    }

    /// <summary>
    /// Per-lane nut state; groupSpawnRemaining can drop below zero, which counts as a finished
    /// group.
    /// </summary>
    class PathData
    {
        public LinearPath path;
        public float nextNutZ;
        public int groupSpawnRemaining;
        public bool spawnPattern;
    }
}
