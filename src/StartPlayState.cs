/*
 * Runs the intro: entering hides the HUD, starts the player and camera intros and applies a
 * pending start helmet boost. The IntroFinished event, subscribed in OnInit, loads the state named
 * by playStateName.
 */
using System;
using UnityEngine;
using ObleDor.Core.Data;


public class StartPlayState : PlayState
{
    [SerializeField]
    private string playStateName = "play";

    protected override void OnInit()
    {
        base.OnInit();
        this.GameScene.EventManager.AddListener(RunEventList.IntroFinished, OnIntroFinished);
    }

    protected override void OnEnter()
    {
        base.OnEnter();
        this.GameScene.Hud.gameObject.SetActive(false);
        PlayerEntity playerEntity = this.GameScene.PlayerManager.PlayerEntity;
        playerEntity.PlayIntro();
        if (this.GameManager.Boosts.Contains("crashHelmet-Start"))
        {
            Singleton<GameScene>.Instance.GivePlayerEffect("crashHelmet-Start");
            // Removed here so PlayPlayState, which applies every remaining boost, does not apply
            // it again.
            this.GameManager.Boosts.Remove("crashHelmet-Start");
        }
        this.GameScene.CameraController.Setup(playerEntity);
        this.GameScene.CameraController.PlayIntro();
    }

    public void OnIntroFinished()
    {
        base.LoadState(this.playStateName);
    }
}
