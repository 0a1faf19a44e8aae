using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class StoreTests : GameTest
{
    readonly ITestOutputHelper log;

    public StoreTests(ITestOutputHelper log)
    {
        this.log = log;
    }

    [Fact]
    public void Explore()
    {
        Boot();
        log.WriteLine(Run("click Store", "wait 1", "show Nuts", "show Title", "click Buy 1", "click Watch", "wait 0.5", "show Nuts",
            "click Gear", "show Title", "show Price", "show Buy", "click Buy 3", "show Heading", "show Message", "click Yes", "show Nuts",
            "click Boosts", "show Title", "show Price", "click Buy 1", "show Message", "click Yes", "show Nuts", "show Owned", "click Back", "wait 1"));
        log.WriteLine("boosts " + string.Join(",", GameManager.Instance.Boosts));
        log.WriteLine(Run("click Play", "wait 8", "show Distance"));
        log.WriteLine("boosts " + string.Join(",", GameManager.Instance.Boosts));
    }
}
