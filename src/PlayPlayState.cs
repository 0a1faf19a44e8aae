/*
 * Active gameplay: entering unlocks the player, shows the HUD, starts the level, applies pending
 * boosts and initialises wind if present; exiting locks the player, and the Pause button pauses
 * the game.
 */
using UnityEngine;

public class PlayPlayState : PlayState
{
    protected override void OnEnter()
    {
        base.OnEnter();
        this.GameScene.PlayerManager.PlayerEntity.Locked = false;
        this.GameScene.Hud.gameObject.SetActive(true);
        this.GameScene.Hud.Open();
        this.GameScene.GameLevelManager.Begin();
        foreach(var boost in this.GameManager.Boosts)
        {
            this.GameScene.GivePlayerEffect(boost);
        }
        // Cleared after applying, so each boost is applied once.
        this.GameManager.Boosts.Clear();

        if (null != this.GameScene.WindController)
        {
            this.GameScene.WindController.Init();
        }
    }

    protected override void OnExit()
    {
        base.OnExit();
        this.GameScene.PlayerManager.PlayerEntity.Locked = true;
    }

    private void Update()
    {
        if (Input.GetButtonDown("Pause"))
            this.GameScene.PauseGame();
    }
}
