using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class MenuTests : GameTest
{
    readonly ITestOutputHelper log;

    public MenuTests(ITestOutputHelper log)
    {
        this.log = log;
    }

    [Fact]
    public void Explore()
    {
        Boot();
        log.WriteLine(Run("show Splash", "show Stat", "show Mission", "show Progress", "click Store", "wait 1", "show Nuts", "show Reward", "show Title", "click Watch", "wait 0.5", "show Nuts"));
        log.WriteLine("nuts " + GameManager.Instance.PlayerData.Nuts);
        log.WriteLine(Run("click Back", "wait 1", "click Settings", "wait 1", "show Master", "show Music", "slider Music 0.3", "click Back", "wait 1", "show Stat", "key Escape", "wait 1", "show Heading", "show Message"));
        Host.Reset();
        Boot();
        log.WriteLine("nuts " + GameManager.Instance?.PlayerData?.Nuts);
    }
}
