/*
 * Drives fog and skybox changes from a queue of theme entries. Callers enqueue a theme with an
 * optional transition and section, and Update looks only at the head of the queue each frame. An
 * entry with no section is applied at once. An entry tied to a section waits until that section
 * comes within a trigger distance, then tweens fog and blends the skybox over a time scaled by
 * player speed. Skybox blending uses one dynamic material installed in RenderSettings, plus copies
 * of the outgoing and incoming skyboxes whose textures and properties are fed into it.
 */
using System.Linq;
using System.Timers;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using ObleDor.Core.Data;
using ObleDor.Math;
using ObleDor.Audio;

public class GameEnvironmentManager : MonoBehaviour
{

    /// <summary>
    /// Tween time in seconds when the player moves at basePlayerSpeed; Update scales it inversely
    /// with the player's actual speed.
    /// </summary>
    [SerializeField]
    float baseTransitionSpeed = 1f;

    [SerializeField]
    float basePlayerSpeed = 100f;

    [SerializeField]
    Shader blendedShader;
    /// <summary>
    /// Created on the first SeedSkybox call and assigned to RenderSettings.skybox, then reused for
    /// every later blend.
    /// </summary>
    Material skybox;
    /// <summary>
    /// Copies of the outgoing and incoming skybox. The older copy is destroyed when a newer theme
    /// pushes it out.
    /// </summary>
    Material previousSkybox;
    Material nextSkybox;

    PlayerEntity player;

    /// <summary>
    /// Processed strictly in order, so an entry still waiting on a distant section holds back every
    /// entry behind it.
    /// </summary>
    Queue<TransitionData> transitionQueue = new Queue<TransitionData>();

    /// <summary>
    /// While true, Update returns early until the active scene is the one that owns this object;
    /// after one match it stays false.
    /// </summary>
    bool checkScene = true;

    public void EnqueueTheme(Generator.Theme theme, Generator.ThemeTransition transition, Generator.BaseSection section)
    {
        transitionQueue.Enqueue(new TransitionData(theme, transition, section));
    }

    public void ClearTransitions()
    {
        transitionQueue.Clear();
        // Re-arms the scene check, so a new run applies nothing while a different scene is active.
        checkScene = true;
    }

    private void Awake()
    {
        SceneManager.activeSceneChanged += OnSceneChanged;
    }

    private void OnDestroy()
    {
        SceneManager.activeSceneChanged -= OnSceneChanged;
    }

    void OnSceneChanged(Scene newScene, Scene oldScene)
    {
        // Runs a pass right away, so entries queued before the scene became active are processed
        // without waiting for the next frame.
        Update();
    }

    public void SetPlayer(PlayerEntity player)
    {
        this.player = player;
    }

    public void Update()
    {
        if (checkScene)
        {
            Scene currentScene = SceneManager.GetActiveScene();
            if (currentScene != gameObject.scene) { return; }

            checkScene = false;
        }

        if (transitionQueue.Count == 0) { return; }

        TransitionData data = transitionQueue.Peek();

        // No section to wait for: fog is set directly and the skybox snaps fully to the new theme.
        if (null == data.Section)
        {
            UpdateFogColor(data.Theme.FogColor);
            UpdateFogStart(data.Theme.FogStart);
            UpdateFogEnd(data.Theme.FogEnd);

            if (null != data.Theme.Skybox)
            {
                // On the first change the scene's current skybox is copied as the outgoing look.
                // After that, the last incoming copy becomes the outgoing one and the copy it
                // replaces is destroyed.
                if (null == nextSkybox)
                {
                    previousSkybox = new Material(RenderSettings.skybox);
                } else
                {
                    Destroy(previousSkybox);
                    previousSkybox = nextSkybox;
                }

                Debug.Log("Setting skybox to " + data.Theme.Skybox, data.Theme.Skybox);

                nextSkybox = new Material(data.Theme.Skybox);

                SeedSkybox();
                LerpSkybox(1f);
            }

            transitionQueue.Dequeue();

        } else
        {
            // A lead distance of 150 units is used when no transition supplies TriggerDistance.
            float distanceToBegin = 150f;
            if (null != data.Transition)
            {
                distanceToBegin = data.Transition.TriggerDistance;
            }
            
            // Section position is its centre, so this fires once the near edge (centre minus
            // half-depth) is within distanceToBegin of world z 0. Example: half-depth 50 and
            // trigger 150 fire once the centre drops below 200.
            if (data.Section.CachedTransform.position.z < (data.Section.HalfDimensions.z + distanceToBegin))
            {
                // Get transition time
                float time = baseTransitionSpeed;
                if (null != player && player.CurrentSpeed > 0)
                {
                    // A faster player shortens the tween. Example: base 1 s, basePlayerSpeed 100
                    // and current speed 200 give 0.5 s. With no player or zero speed, the base
                    // time is kept.
                    time *= (basePlayerSpeed / player.CurrentSpeed);
                }


                // iTween sends each step to the named method on this GameObject, so these strings
                // must match the method names below.
                TweenRenderValue(RenderSettings.fogColor, data.Theme.FogColor, "UpdateFogColor", time);
                TweenRenderValue(RenderSettings.fogStartDistance, data.Theme.FogStart, "UpdateFogStart", time);
                TweenRenderValue(RenderSettings.fogEndDistance, data.Theme.FogEnd, "UpdateFogEnd", time);

                if (null != data.Theme.Skybox)
                {
                    if (null == nextSkybox)
                    {
                        previousSkybox = new Material(RenderSettings.skybox);
                    }
                    else
                    {
                        Destroy(previousSkybox);
                        previousSkybox = nextSkybox;
                    }

                    Debug.Log("Setting skybox to " + data.Theme.Skybox, data.Theme.Skybox);

                    nextSkybox = new Material(data.Theme.Skybox);

                    SeedSkybox();

                    // SeedSkybox has just set _Blend to 0, so the tween starts fully on the
                    // outgoing skybox.
                    TweenRenderValue(0, 1, "LerpSkybox", time);
                }

                // The entry is only removed once its tweens start; until then it stays at the head
                // and is checked again every frame.
                transitionQueue.Dequeue();
            }
        }
    }

    /// <summary>
    /// Creates the shared dynamic skybox on first use. With a blend shader, it loads the outgoing
    /// textures into the plain slots and the incoming ones into the "2" slots, then resets the mix
    /// to 0.
    /// </summary>
    void SeedSkybox()
    {
        if (null == skybox)
        {
            skybox = new Material(RenderSettings.skybox);
            skybox.name = "Dynamic Skybox";
            if (null != blendedShader)
            {
                skybox.shader = blendedShader;
            }

            RenderSettings.skybox = skybox;
        }

        if (null != blendedShader)
        {
            skybox.SetTexture("_FrontTex", previousSkybox.GetTexture("_FrontTex"));
            skybox.SetTexture("_BackTex", previousSkybox.GetTexture("_BackTex"));
            skybox.SetTexture("_LeftTex", previousSkybox.GetTexture("_LeftTex"));
            skybox.SetTexture("_RightTex", previousSkybox.GetTexture("_RightTex"));
            skybox.SetTexture("_UpTex", previousSkybox.GetTexture("_UpTex"));
            skybox.SetTexture("_DownTex", previousSkybox.GetTexture("_DownTex"));

            skybox.SetTexture("_FrontTex2", nextSkybox.GetTexture("_FrontTex"));
            skybox.SetTexture("_BackTex2", nextSkybox.GetTexture("_BackTex"));
            skybox.SetTexture("_LeftTex2", nextSkybox.GetTexture("_LeftTex"));
            skybox.SetTexture("_RightTex2", nextSkybox.GetTexture("_RightTex"));
            skybox.SetTexture("_UpTex2", nextSkybox.GetTexture("_UpTex"));
            skybox.SetTexture("_DownTex2", nextSkybox.GetTexture("_DownTex"));

            skybox.SetFloat("_Blend", 0);
        }
    }

    /// <summary>
    /// Starts an ease-in-out iTween from the first value to the second over time seconds,
    /// delivering each value to onUpdate by name.
    /// </summary>
    private void TweenRenderValue<T>(T from, T to, string onUpdate, float time)
    {
        iTween.ValueTo(gameObject,
            iTween.Hash(
                "from", from,
                "to", to,
                "easetype", iTween.EaseType.easeInOutQuad,
                "time", time,
                "onupdate", onUpdate
            ));
    }

    private void UpdateFogColor(Color value)
    {
        RenderSettings.fogColor = value;
    }

    private void UpdateFogStart(float value)
    {
        RenderSettings.fogStartDistance = value;
    }

    private void UpdateFogEnd(float value)
    {
        RenderSettings.fogEndDistance = value;
    }

    /// <summary>
    /// Lerp moves the material's properties between the two copies, and _Blend sets the blend
    /// shader's mix between the two texture sets.
    /// </summary>
    private void LerpSkybox(float value)
    {
        skybox.Lerp(previousSkybox, nextSkybox, value);
        skybox.SetFloat("_Blend", value);
    }

    /// <summary>
    /// Holds the theme to apply, the transition whose TriggerDistance is used, and the section
    /// whose approach triggers it; a null section means apply immediately.
    /// </summary>
    private class TransitionData
    {
        Generator.Theme theme;
        Generator.ThemeTransition transition;
        Generator.BaseSection section;

        public TransitionData(Generator.Theme theme, Generator.ThemeTransition transition, Generator.BaseSection section)
        {
            this.theme = theme;
            this.transition = transition;
            this.section = section;
        }

        public Generator.Theme Theme
        {
            get
            {
                return theme;
            }
        }

        public Generator.ThemeTransition Transition
        {
            get
            {
                return transition;
            }
        }

        public Generator.BaseSection Section
        {
            get
            {
                return section;
            }
        }

    }
}
