/*
 * Builds an endless track by spawning pooled sections ahead of the player and scrolling them
 * toward it each frame. Init picks a start theme and fills the area, and Begin enables Update.
 * Update moves every section by the player's speed, reports distance and time to the run manager,
 * recycles sections behind the area, and calls Generate to refill up to the far edge. Each new
 * section comes, in priority order, from an active level event, an active theme transition or the
 * current theme, and only one event or transition runs at a time. Theme changes queue fog and
 * skybox work on the environment manager, and ground distortion goes to shaders as global floats
 * interpolated by speed.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ObleDor.Core.Data;

public class GameLevelManager : MonoBehaviour
{
    /// <summary>
    /// One end of the speed-to-distortion mapping. Update interpolates slope, curve and modifier
    /// between minimumCurve and maximumCurve according to where the player's unmodified speed falls
    /// between their two speed values.
    /// </summary>
    [Serializable]
    public class SpeedCurveData
    {
        public float speed = 120f;         // speed to hit the assigned curve
        public float slope = -0.25f; // ground slope (y grade)
        public float curve = 500f; // ground curve (x amplitude)
        public float curveModifier = .0005f; // ground smoothing? don't touch
    }

    /// <summary>
    /// One track slot: the slot's centre position, its z length, and the section occupying it.
    /// Update moves the position every frame, and the section is cleared when the slot is recycled.
    /// </summary>
    private class UsedArea
    {
        public float length;
        public Generator.BaseSection section;
        public Vector3 position;

        public UsedArea(float length, Generator.BaseSection section, Vector3 position)
        {
            this.length = length;
            this.section = section;
            this.position = position;
        }
    }

    /// <summary>
    /// Sections move along this each frame; the default (back) carries them toward negative z, past
    /// zMin.
    /// </summary>
    [SerializeField]
    Vector3 movementDirection = Vector3.back;

    /// <summary>
    /// Spawn volume: z runs from this transform's z to z plus area.z, and y is centred on its y
    /// (see PreCompute).
    /// </summary>
    [SerializeField]
    Vector3 area = Vector3.zero;

    /// <summary>
    /// currentIntervalMod starts at 1 in Init and falls by intervalModRate per second, but never
    /// below minIntervalMod.
    /// </summary>
    [SerializeField]
    float intervalModRate = .01f;
    [SerializeField]
    float minIntervalMod = .5f;
    /// <summary>
    /// When a level event finishes, the next theme transition is pushed to at least this far past
    /// distanceCalculated.
    /// </summary>
    [SerializeField]
    float globalCoolDownDistance = 200f;

    [SerializeField]
    GameEnvironmentManager environmentManager;

    /// <summary>
    /// When true, shaders receive the slope and curve values and sections sit at y 0. When false,
    /// the shader globals are zeroed and GetY tilts the sections linearly instead.
    /// </summary>
    [SerializeField, Header("Tilted World Settings")]
    bool distortionEnabled = true;
    [SerializeField]
    LevelPath levelPath;
 
    [SerializeField, Range(-1.0f, 1.0f)]
    float groundSlope; // ground slope (y grade)
    [SerializeField]
    float groundCurve; // ground curve (x amplitude)
    [SerializeField]
    float curveModifier; // ground smoothing? don't touch

    [SerializeField]
    SpeedCurveData minimumCurve;

    [SerializeField]
    SpeedCurveData maximumCurve;

    #region Generator Variables
    [SerializeField]
    CollectableSpawner collectableSpawner;

    Generator.Theme currentTheme;

    List<Generator.LevelEvent> levelEvents = new List<Generator.LevelEvent>();

    float currentIntervalMod;

    /// <summary>
    /// Group cursors passed by ref into the theme's GetNextSection; both reset to 0 on every theme
    /// change.
    /// </summary>
    int currentThemeGroup;
    int currentWideThemeGroup;

    Generator.LevelEvent currentLevelEvent;

    /// <summary>
    /// Ordered from nearest to farthest along z; new slots are appended at the far end.
    /// </summary>
    BetterList<UsedArea> usedAreas = new BetterList<UsedArea>();

    Vector3 precomputedMovement;

    #endregion

    // Base class references
    PlayerEntity playerEntity;
    GameManager gm;
    RunManager runManager;
    Generator.ThemeList themeList;

    #region Generator / PreComputed Values

    /// <summary>
    /// Recomputed by PreCompute from the transform and area before every Generate and every Update.
    /// </summary>
    float halfY;
    float tZ;
    float tY;
    float zMin;
    float zMax;
    float yMin;
    float yMax;

    /// <summary>
    /// distanceTraveled counts only movement while the player is alive. distanceCalculated is the
    /// total length of generated track, runs ahead of it, and times themes and level events.
    /// </summary>
    float distanceTraveled = 0;
    float distanceCalculated = 0;
    int roundedDistanceTraveled;
    float levelEventNextAvailableDistance;

    /// <summary>
    /// Non-null while a transition's sections are being emitted; it also blocks new events and
    /// transitions.
    /// </summary>
    Generator.ThemeTransition currentThemeTransition;
    float nextThemeTransition;

    /// <summary>
    /// Set by a non-start SetTheme so the next section added carries the environment change;
    /// AddSection clears it.
    /// </summary>
    bool flagNextSection;
    Generator.ThemeTransition flaggedTransition;
    #endregion

    Generator.BaseSection currentSection;

    #region Temp Variables
    /// <summary>
    /// Reused by GetSections, so the list it returns is overwritten by the next call.
    /// </summary>
    BetterList<Generator.BaseSection> sectionGrabber = new BetterList<Generator.BaseSection>();
    bool disableDistortionControl;
    #endregion

    float time;

    #region Properties
    public Vector3 Direction
    {
        get { return movementDirection; }
    }

    public float DistanceCalculated
    {
        get { return distanceCalculated; }
    }

    public Vector3 Area
    {
        get
        {
            return area;
        }
    }

    public Generator.BaseSection LastSection
    {
        get
        {
            // Section in the farthest slot, or null when there are no slots.
            return 0 < usedAreas.size ? usedAreas[usedAreas.size - 1].section : null;
        }
    }

    /// <summary>
    /// Far z edge of the farthest slot, or the origin when there are no slots.
    /// </summary>
    public Vector3 EndPoint
    {
        get
        {
            if (0 < usedAreas.size)
            {
                UsedArea uArea = usedAreas[usedAreas.size - 1];
                Vector3 endpoint = uArea.position;
                endpoint.z += uArea.length * 0.5f;
                return endpoint;
            } else
            {
                return Vector3.zero;
            }
        }
    }

    public LevelPath LevelPath
    {
        get { return levelPath; }
    }

    public CollectableSpawner CollectableSpawner
    {
        get { return collectableSpawner; }
    }

    public Generator.BaseSection CurrentSection
    {
        get { return currentSection; }
    }

    public float GroundSlope
    {
        get
        {
            return groundSlope;
        }
    }

    public float GroundCurve
    {
        get
        {
            return groundCurve;
        }
    }

    public float CurveModifier
    {
        get
        {
            return curveModifier;
        }
    }

    public bool DisableDistortionControl
    {
        get
        {
            return disableDistortionControl;
        }
        set
        {
            disableDistortionControl = value;
        }
    }

    public float GameTime
    {
        get
        {
            return time;
        }
    }

    #endregion

    #region MonoBehavior Callbacks
    /// <summary>
    /// Update stays off until Begin. Init must run before Begin because Update reads playerEntity
    /// and runManager.
    /// </summary>
    void Awake()
    {
        // prevent update from being called
        enabled = false;

        gm = Singleton<GameManager>.Instance;
        if (null != gm)
        {
            runManager = gm.RunManager;
        }

        ApplyDistortion(groundSlope, groundCurve, curveModifier);
    }

    void OnDestroy()
    {
        ClearLevelEvents();
    }

    /// <summary>
    /// Reapplies distortion whenever values change in the editor.
    /// </summary>
    void OnValidate()
    {
        ApplyDistortion(groundSlope, groundCurve, curveModifier);
    }
    #endregion

    /// <summary>
    /// Initialize run.
    /// </summary>
    public void Init()
    {
        playerEntity = Singleton<GameScene>.Instance.PlayerManager.PlayerEntity;

        // Drops queued environment work from any previous run before the start theme is queued.
        environmentManager.ClearTransitions();
        currentIntervalMod = 1;
        distanceCalculated = 0;
        // gm is set in Awake, so Init depends on Awake having found a GameManager.
        themeList = gm.ThemeList;
        themeList.Init();

        levelPath.Init();
        collectableSpawner.Init();

        Generator.Theme initialTheme = themeList.GetRandomStartTheme();

        // Passing true places the theme's start section, if it has one, and applies its
        // environment immediately.
        SetTheme(initialTheme, true);
        Generate();
    }

    public void Begin()
    {
        enabled = true;
        environmentManager.SetPlayer(playerEntity);
    }

    private void SetTheme(Generator.Theme theme, bool isStart)
    {
        currentTheme = theme;

        // Init level events
        ClearLevelEvents();
        // A fresh instance of each of the theme's level event prefabs is created after the
        // previous theme's instances are destroyed.
        Array.ForEach(currentTheme.LevelEvents, InitLevelEvent);

        // Reset theme groups
        currentThemeGroup = 0;
        currentWideThemeGroup = 0;


        if (isStart && null != theme.StartSection)
        {
            AddSection(theme.StartSection, currentTheme);

            ObleDor.Audio.AudioManager.CrossfadeAmbience(currentTheme.Ambience, 1, 1);
        }

        // Calculate nextThemeTransition
        float nextDistance = 0f;
        // Without a player, the transition comes after MinThemeDistance. Otherwise it comes after
        // the distance the player covers in a random time between MinThemeTime and MaxThemeTime,
        // but never less than MinThemeDistance. Example: 900 covered against a minimum of 1000
        // gives 1000.
        if (null == playerEntity)
        {
            nextDistance = theme.MinThemeDistance;
        } else
        {
            float nextTime = UnityEngine.Random.Range(theme.MinThemeTime, theme.MaxThemeTime);
            nextDistance = Mathf.Max(playerEntity.DistanceCovered(nextTime), theme.MinThemeDistance);
        }

        // Both thresholds are measured in generated track (distanceCalculated), not in distance
        // actually travelled.
        nextThemeTransition = distanceCalculated + nextDistance;

        levelEventNextAvailableDistance = distanceCalculated + theme.LevelEventInitialDistanceDelay;

        // Create a transition for the background
        if (isStart)
        {
            // Queue the new theme right away
            environmentManager.EnqueueTheme(theme, currentThemeTransition, null);
            // Forces a pass now, so the start environment is set before the first frame.
            environmentManager.Update();
        }
        else
        {
            // Otherwise the change is deferred and bound to the next section added, so it tweens
            // in as that section approaches.
            flagNextSection = true;
            flaggedTransition = currentThemeTransition;
            
        }
    }

    private void ClearLevelEvents()
    {
        // DestroyLevelEvent skips null entries, so events already destroyed elsewhere do not stop
        // the clear.
        levelEvents.ForEach(DestroyLevelEvent);
        levelEvents.Clear();
    }

    private void DestroyLevelEvent(Generator.LevelEvent le)
    {
        if (null != le)
        {
            UnityEngine.GameObject.Destroy(le.gameObject);
        }
    }

    private void InitLevelEvent(Generator.LevelEvent prefab)
    {
        Generator.LevelEvent levelEvent = GameObject.Instantiate(prefab);
        levelEvents.Add(levelEvent);

        levelEvent.Init(this);
    }

    /// <summary>
    /// Adds sections until the far edge of the farthest one reaches zMax. Each pass may first start
    /// a level event or a theme transition, so the section emitted already belongs to it. The loop
    /// advances only when each added section has a positive depth.
    /// </summary>
    private void Generate()
    {
        PreCompute();
        Generator.BaseSection lastSection = this.LastSection;

        while (null == lastSection || lastSection.CachedTransform.position.z + lastSection.HalfDimensions.z < zMax)
        {
            // Start Level Event / Theme Transition
            StartLevelEvent();
            StartThemeTransition();

            // Add new section
            Generator.BaseSection section = NextSection();
            // Sections emitted during a transition are loaded with the destination theme.
            Generator.Theme theme = (null != currentThemeTransition) ?
                    currentThemeTransition.ToTheme : currentTheme;

            float length = AddSection(section, theme);
            distanceCalculated += length;

            lastSection = this.LastSection;
        }
    }

    private float AddSection(Generator.BaseSection section, Generator.Theme theme)
    {

        // Swaps the prefab reference for a pooled instance; RemovePassedSections returns it to the
        // pool.
        section = ObleDor.Core.Data.Singleton<ObleDor.Core.Data.GameObjectPool>
            .Instance.Load<Generator.BaseSection>(section);

        float length = section.Dimensions.z;

        Vector3 position = GetPosition(length);

        section.CachedTransform.position = position;
        section.ManagedLevelEvent = currentLevelEvent;
        section.Load(this, theme);

        // Consumes the flag set by SetTheme, so the theme change waits on this section's approach.
        if (flagNextSection)
        {
            environmentManager.EnqueueTheme(currentTheme, flaggedTransition, section);
            flagNextSection = false;
            flaggedTransition = null;
        }

        section.DisableCollectableSpawning = false;

        if (null != currentLevelEvent)
        {
            currentLevelEvent.ReportSectionSpawned(section);
        }

        // Appended last, so GetPosition for the next section stacks it after this one.
        usedAreas.Add(new UsedArea(length, section, position));

        return length;
    }

    private bool IsGenerationLocked()
    {
        return (null != currentLevelEvent) || (null != currentThemeTransition);
    }

    // Gives a chance to start a Level Event
    private void StartLevelEvent()
    {
        // Never start a level event if the next section isn't going to be part of the level event.
        // or until level event wants to be used
        if (IsGenerationLocked() || distanceCalculated < levelEventNextAvailableDistance) { return; }

        // The first event in theme order that is usable and wins its roll takes over; at most one
        // starts per call.
        for (int i = 0; i < levelEvents.Count; i++)
        {
            Generator.LevelEvent levelEvent = levelEvents[i];
            if (levelEvent.CanUse && levelEvent.Roll())
            {
                currentLevelEvent = levelEvent;
                currentLevelEvent.Execute();
                break;
            }
        }
    }

    // Gives a change to start a Theme transition
    private void StartThemeTransition()
    {
        // Skipped while an event or transition runs, or before enough track has been generated.
        if (IsGenerationLocked() || distanceCalculated < nextThemeTransition) { return; }

        Generator.Theme fromTheme = currentTheme;
        Generator.Theme toTheme = themeList.GetRandomTheme(currentTheme);

        // With no transition between the two themes, the switch happens directly, bound to the
        // next section. Otherwise the transition's sections are emitted first, and NextSection
        // switches when the transition reports completion.
        if (!themeList.GetThemeTransition(fromTheme, toTheme, out currentThemeTransition))
        {
            SetTheme(toTheme, false);
        } else
        {
            currentThemeTransition.Prep();
        }
    }

    public void FinishLevelEvent()
    {
        currentLevelEvent = null;
        // Schedules the next event after the theme's delay. It also keeps a theme transition from
        // following too closely. Example: calculated 5000, cooldown 200 and next transition at
        // 5100 move the transition to 5200.
        levelEventNextAvailableDistance = distanceCalculated + currentTheme.LevelEventDistanceDelay;

        // Push the global cool down W/ if needed
        if (distanceCalculated + globalCoolDownDistance > nextThemeTransition)
        {
            nextThemeTransition = distanceCalculated + globalCoolDownDistance;
        }
    }

    public void EndLevelEvent()
    {

    }

    private Generator.BaseSection NextSection()
    {
        Generator.BaseSection result = null;
        if (null != currentLevelEvent)
        {
            result = currentLevelEvent.GetNextSection();
        } else if (null != currentThemeTransition)
        {
            // A true return means the transition is done, and its returned section is still used.
            // SetTheme runs before the transition is nulled so it can flag this transition, and
            // AddSection then binds the change to this same section.
            if (currentThemeTransition.GetNextSection(out result))
            {
                SetTheme(currentThemeTransition.ToTheme, false);
                currentThemeTransition = null;
            }
        } else
        {
            currentTheme.GetNextSection(distanceCalculated, ref currentThemeGroup,
                ref currentWideThemeGroup, out result);
        }

        return result;
    }

    /// <summary>
    /// Total z length of every slot.
    /// </summary>
    private float GetUsedArea()
    {
        float length = 0f;

        for (int i = 0; i < usedAreas.size; i++)
        {
            length += usedAreas[i].length;
        }

        return length;
    }

    /// <summary>
    /// True when there are no slots or when the last slot holds no section.
    /// </summary>
    private bool WasLastAreaInterval()
    {
        return 0 < usedAreas.size ? null == usedAreas[usedAreas.size - 1].section : true;
    }

    /// <summary>
    /// Centre for a new slot placed flush against the far edge of the last one. Example: last
    /// centre 100 with length 40 has its edge at 120, so a new length of 60 gives centre 150. With
    /// no slots, the centre is length/2 and the near edge sits at z 0.
    /// </summary>
    private Vector3 GetPosition(float length)
    {
        Vector3 position = Vector3.zero;
        if (0 < usedAreas.size)
        {
            UsedArea uArea = usedAreas[usedAreas.size - 1];
            position = uArea.position;
            position.z += uArea.length * 0.5f;
        }

        position.z += length * 0.5f;
        position.y = GetY(position.z);
        return position;
    }

    /// <summary>
    /// Maps z linearly from yMax at zMin to yMin at zMax. Example: area.y 20 and transform y 0 give
    /// 10 at zMin and 0 at the midpoint. InverseLerp clamps z outside the area to the end values.
    /// </summary>
    private float GetY(float zPos)
    {
        if (distortionEnabled) { return 0; }

        float lerp = Mathf.InverseLerp(zMin, zMax, zPos);
        return Mathf.Lerp(yMax, yMin, lerp);
    }

    /// <summary>
    /// Writes shader globals only; the fields keep whatever values they had.
    /// </summary>
    private void ApplyDistortion(float groundSlope, float groundCurve, float curveModifier)
    {
        if (distortionEnabled)
        {
            Shader.SetGlobalFloat("G_GroundSlope", groundSlope);
            Shader.SetGlobalFloat("G_GroundCurve", groundCurve);
            Shader.SetGlobalFloat("G_CurveModifier", curveModifier);
        } else
        {
            Shader.SetGlobalFloat("G_GroundSlope", 0f);
            Shader.SetGlobalFloat("G_GroundCurve", 0f);
            Shader.SetGlobalFloat("G_CurveModifier", 0f);
        }
    }

    /// <summary>
    /// Recycles slots whose far edge lies behind zMin. It notifies the owning level event, unloads
    /// the section and returns it to the pool. The index only advances when nothing is removed, so
    /// the element shifted into place is checked too.
    /// </summary>
    private void RemovePassedSections()
    {
        float zMinSection = zMin;

        for (int i = 0; i < usedAreas.size; )
        {
            UsedArea uArea = usedAreas[i];

            if (uArea.position.z + (uArea.length * 0.5f) < zMinSection)
            {
                if (null != uArea.section)
                {
                    if (uArea.section.ManagedLevelEvent)
                    {
                        uArea.section.ManagedLevelEvent.ReportSectionUnspawned(uArea.section);
                    }

                    uArea.section.Unload();
                    Singleton<GameObjectPool>.Instance.Unload<Generator.BaseSection>(uArea.section);
                    uArea.section = null;
                }

                usedAreas.RemoveAt(i);
            } else
            {
                i++;
            }
        }
    }

    void Update()
    {
        // A zero or negative delta, such as when paused, skips the whole frame, including
        // generation.
        float dt = Time.deltaTime;

        if (dt <= 0f) { return; }
        time += dt;
        PreCompute();

        // A locked player freezes the track, but distance below still accrues from CurrentSpeed.
        precomputedMovement = 
            (playerEntity.Locked) ? Vector3.zero : 
                (movementDirection * playerEntity.CurrentSpeed * dt);

        // Move sections
        for (int i = 0; i < usedAreas.size; i++)
        {
            UsedArea uArea = usedAreas[i];

            // Move
            uArea.position += precomputedMovement;
            
            // y is recomputed after moving because GetY depends on z.
            uArea.position.y = GetY(uArea.position.z);

            if (null != uArea.section)
            {
                uArea.section.CachedTransform.position = uArea.position;
            }
        }

        // track distance traveled
        if (playerEntity.CurrentHealth > 0)
        {
            float playerDistanceTraveled = playerEntity.CurrentSpeed * dt;
            distanceTraveled += playerDistanceTraveled;

            roundedDistanceTraveled = Mathf.FloorToInt(distanceTraveled);

            runManager.UpdateDistance(roundedDistanceTraveled);
            runManager.UpdateTime(dt);
        }

        // Reduce interval Mod
        currentIntervalMod = Mathf.Max(currentIntervalMod - (intervalModRate * dt), minIntervalMod);

        RemovePassedSections();

        Generate();

        // Enter the new section if needed
        if (0 < usedAreas.size)
        {
            EnterSection(usedAreas[0].section);
        }

        // Update distortion
        if (!disableDistortionControl)
        {
            // InverseLerp clamps to 0..1, so speeds outside the two curve speeds take the end
            // values. Example: curve speeds 120 and 240 with speed 180 give the halfway values.
            float lerp = Mathf.InverseLerp(minimumCurve.speed, maximumCurve.speed, playerEntity.UnmodifiedSpeed);

            groundSlope = Mathf.Lerp(minimumCurve.slope, maximumCurve.slope, lerp);
            groundCurve = Mathf.Lerp(minimumCurve.curve, maximumCurve.curve, lerp);
            curveModifier = Mathf.Lerp(minimumCurve.curveModifier, maximumCurve.curveModifier, lerp);

            ApplyDistortion(groundSlope, groundCurve, curveModifier);
        }
    }

    void PreCompute()
    {
        // Compute commonly used variables
        halfY = area.y * 0.5f;
        tZ = transform.position.z;
        tY = transform.position.y;
        zMin = tZ;
        zMax = tZ + area.z;
        yMin = tY - halfY;
        yMax = tY + halfY;
    }

    protected void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;

        Vector3 center = transform.position;
        center.z += area.z * 0.5f;

        Gizmos.DrawWireCube(center, area);
    }

    /// <summary>
    /// Returns the first slot whose z span contains zPos, edges included, so a shared edge resolves
    /// to the nearer slot. A matched slot without a section yields null.
    /// </summary>
    public Generator.BaseSection GetSectionForZPosition(float zPos)
    {
        for (int i = 0; i < usedAreas.size; i++)
        {
            UsedArea uArea = usedAreas[i];

            float halfLength = uArea.length * 0.5f;
            if (uArea.position.z - halfLength <= zPos && uArea.position.z + halfLength >= zPos)
            {
                return uArea.section;
            }
        }

        return null;
    }

    /// <summary>
    /// Same search, but it returns true even when the matched slot's section is null.
    /// </summary>
    public bool GetSectionForZPosition(float zPos, out Generator.BaseSection retSection)
    {
        for (int i = 0; i < usedAreas.size; i++)
        {
            UsedArea uArea = usedAreas[i];

            float halfLength = uArea.length * 0.5f;
            if (uArea.position.z - halfLength <= zPos && uArea.position.z + halfLength >= zPos)
            {
                retSection = uArea.section;
                return true;
            }
        }

        retSection = null;
        return false;
    }

    /// <summary>
    /// Swaps the current section, calling Exited on the old one and Entered on the new one, then
    /// crossfades to the new section's theme ambience.
    /// </summary>
    private void EnterSection(Generator.BaseSection section)
    {
        if (currentSection == section) { return; }

        if (null != currentSection)
        {
            currentSection.Exited();
        }

        currentSection = section;

        currentSection.Entered();

        // Ambience
        ObleDor.Audio.AudioManager.CrossfadeAmbience(section.Theme.Ambience, 1, 1);
    }

    /// <summary>
    /// Lists only slots that hold a section, in near-to-far order.
    /// </summary>
    public BetterList<Generator.BaseSection> GetSections()
    {
        sectionGrabber.Clear();

        for (int i = 0; i < usedAreas.size; i++)
        {
            UsedArea uArea = usedAreas[i];

            if (null != uArea.section)
            {
                sectionGrabber.Add(uArea.section);
            }
        }

        return sectionGrabber;
    }

    /// <summary>
    /// Pushes values without storing them; Update overwrites them next frame unless
    /// DisableDistortionControl is set.
    /// </summary>
    public void ApplyGroundSlope(float groundSlope, float groundCurve, float curveModifier)
    {
        ApplyDistortion(groundSlope, groundCurve, curveModifier);
    }

    /// <summary>
    /// Same speed interpolation as Update, returned instead of applied.
    /// </summary>
    public void GetDistortion(out float groundSlope, out float groundCurve, out float curveModifier)
    {
        float lerp = Mathf.InverseLerp(minimumCurve.speed, maximumCurve.speed, playerEntity.UnmodifiedSpeed);

        groundSlope = Mathf.Lerp(minimumCurve.slope, maximumCurve.slope, lerp);
        groundCurve = Mathf.Lerp(minimumCurve.curve, maximumCurve.curve, lerp);
        curveModifier = Mathf.Lerp(minimumCurve.curveModifier, maximumCurve.curveModifier, lerp);
    }
}
