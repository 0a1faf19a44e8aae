/*
 * A state that, besides its subclass hooks, can load a named scene additively when it is entered
 * and unload it when it is left. Update polls the loading operation, and once it finishes it
 * stores the scene, makes it the active scene and calls OnSceneLoaded a single time. Leaving while
 * the load is still running queues the unload until the load completes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using FenvoTro.Core.Event;

namespace ObleDor.Core.Data
{
    public class GameState : State
    {
        [SerializeField]
        string sceneName;

        protected Scene? Scene
        {
            get; private set;
        }

        protected bool SceneLoaded
        {
            get; private set;
        }

        protected AsyncOperation LoadingOperation
        {
            get; private set;
        }

        /// <summary>
        /// Sealed so subclasses use EnterGameState; the hook runs before the scene load starts, and
        /// an empty scene name loads nothing.
        /// </summary>
        protected sealed override void OnEnter()
        {
            base.OnEnter();
            EnterGameState();
            if (!string.IsNullOrEmpty(sceneName))
            {
                LoadingOperation = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
                SceneLoaded = false;
            }
        }
        /// <summary>
        /// A scene still loading cannot be unloaded yet, so the unload is hooked to its completion.
        /// The fields are reset either way, so a later enter starts clean.
        /// </summary>
        protected sealed override void OnExit()
        {
            base.OnExit();
            ExitGameState();
            if (Scene.HasValue)
            {
                SceneManager.UnloadSceneAsync(Scene.Value);
            }
            else if (null != LoadingOperation)
            {
                LoadingOperation.completed += operation => SceneManager.UnloadSceneAsync(sceneName);
            }
            Scene = null;
            SceneLoaded = false;
            LoadingOperation = null;
        }

        public virtual void EnterGameState()
        {
        }

        public virtual void ExitGameState()
        {
        }

        public virtual void  OnSceneLoaded()
        {
         }

        /// <summary>
        /// SceneLoaded makes this run once per load. Subclasses that override Update must call the
        /// base, or OnSceneLoaded will never fire.
        /// </summary>
        protected virtual void Update()
        {
            if (null != LoadingOperation && !SceneLoaded && LoadingOperation.isDone)
            {
                SceneLoaded = true;
                Scene = SceneManager.GetSceneByName(sceneName);
                SceneManager.SetActiveScene(Scene.Value);
                OnSceneLoaded();
            }
        }
    }
}
