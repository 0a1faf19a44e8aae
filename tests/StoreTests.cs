/*
 * Checks the store screens through Run commands: gear, skins and boosts bought with nuts after a
 * confirmation, nut packs and the doubler bought with money, and the ad that pays a run's nuts
 * again. Most tests start from BootWithNuts, so the wallet is filled before the store opens.
 * UnityPurchasing.AnswerPaid decides whether a money purchase succeeds, and it is put back
 * afterwards.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class StoreTests : GameTest
{
    // boots to the menu with nuts in the wallet, as if earned before
    static PlayerData BootWithNuts(int nuts)
    {
        Boot();
        PlayerData player = GameManager.Instance.PlayerData;
        // The nuts go straight into the wallet, so it holds exactly this amount before any
        // purchase.
        player.AddNutsFromAd(nuts);
        return player;
    }

    [Fact]
    public void GearIsBoughtWithNutsAfterConfirmationAndUnlocksTheNextUpgrade()
    {
        PlayerData player = BootWithNuts(600);

        string shown = Run("click Store", "wait 1", "click Gear", "show Title", "click Buy 1", "show Message", "click Yes", "show Nuts", "show Title");

        Assert.Contains("Title: Jetpack I | Magnet I | Crash Helmet I | Midas Nuts", shown);
        Assert.Contains("Message: Are you sure you want to purchase Jetpack I for 250?", shown);
        Assert.Contains("Nuts: 350", shown);
        Assert.Contains("Title: Jetpack II | Magnet I | Crash Helmet I | Midas Nuts", shown);
        Assert.Equal(350, player.Nuts);
        Assert.True(player.HasUnlock("speedBoost1"));
    }

    [Fact]
    public void TooFewNutsOrADeclinedConfirmationChargeNothing()
    {
        PlayerData player = BootWithNuts(600);

        // Buy 3 costs more than 600, so a Cannot Purchase dialog comes up and Yes there buys
        // nothing. Buy 1 answered with No also charges nothing.
        string shown = Run("click Store", "wait 1", "click Gear", "click Buy 3", "show Heading", "show Message", "click Yes",
            "click Buy 1", "click No", "show Nuts");

        Assert.Contains("Heading: Cannot Purchase", shown);
        Assert.Contains("Message: You do not have enough nuts to purchase this item", shown);
        Assert.Contains("Nuts: 600", shown);
        Assert.Equal(600, player.Nuts);
        Assert.Equal(0, player.totalNutsSpent);
        Assert.False(player.HasUnlock("crashHelmet1"));
        Assert.False(player.HasUnlock("speedBoost1"));
    }

    [Fact]
    public void BoughtSkinIsWornAndAnOwnedOneIsWornFree()
    {
        PlayerData player = BootWithNuts(500);

        // The second skin costs all 500 nuts and is worn as soon as it is bought, as slot two of
        // the Wearing line shows.
        string shown = Run("click Store", "wait 1", "click Skins", "click Buy 2", "click Yes", "show Wearing", "show Nuts");

        Assert.Contains("Wearing: - | Wearing | - | -", shown);
        Assert.Contains("Nuts: 0", shown);
        Assert.Equal("squirrelRed", player.currentCharacterSkin);
        Assert.Equal("squirrelRed", GameManager.Instance.CurrentCharacterSkin.SkinId);

        // Slot one is already owned, so choosing it switches to that skin with no confirmation and
        // leaves nuts at 0.
        Assert.Contains("Wearing: Wearing | - | - | -", Run("click Buy 1", "show Wearing"));
        Assert.Equal("squirrelClassic", player.currentCharacterSkin);
        Assert.Equal(0, player.Nuts);
    }

    [Fact]
    public void BoughtBoostsAreGivenAtTheNextRunsStart()
    {
        PlayerData player = BootWithNuts(350);

        // Two boosts spend all 350 nuts and wait in GameManager.Boosts until the next run.
        Run("click Store", "wait 1", "click Boosts", "click Buy 1", "click Yes", "click Buy 2", "click Yes", "click Back", "wait 1");
        Assert.Equal(0, player.Nuts);
        Assert.Equal(new[] { "speedBoost-Start", "crashHelmet-Start" }, GameManager.Instance.Boosts);

        Run("click Play", "wait 6");

        PlayerEntity flyer = GameScene.Instance.PlayerManager.PlayerEntity;
        // Starting the run empties the list. The helmet boost gives a health of 2, and the speed
        // boost lifts speed above the unmodified speed.
        Assert.Empty(GameManager.Instance.Boosts);
        Assert.Equal(2, flyer.CurrentHealth);
        Assert.True(flyer.CurrentSpeed > flyer.UnmodifiedSpeed);
    }

    [Fact]
    public void NutPacksAndTheDoublerAreGrantedOnlyWhenPaid()
    {
        Boot();
        PlayerData player = GameManager.Instance.PlayerData;

        // With AnswerPaid false, both money buttons fail with PaymentDeclined and grant nothing.
        string shown = Run("click Store", "wait 1", "click Buy 1", "click Buy 4");
        Assert.Contains("Purchase of nutPackSmall failed: PaymentDeclined", shown);
        Assert.Equal(0, player.Nuts);
        Assert.False(player.HasNutDoubler);

        // Put back in finally, so a failed assertion cannot leave later tests paying.
        UnityPurchasing.AnswerPaid = true;
        try
        {
            shown = Run("click Buy 1", "show Nuts", "click Buy 4", "show Reward");
        }
        finally
        {
            UnityPurchasing.AnswerPaid = false;
        }
        // Buy 1 adds 1,000 nuts, and Buy 4 grants the nutDoubler unlock and shows a reward of 400.
        Assert.Contains("Nuts: 1,000", shown);
        Assert.Equal(1000, player.Nuts);
        Assert.True(player.HasUnlock("nutDoubler"));
        Assert.Contains("Reward: 400", shown);
    }

    [Fact]
    public void EndOfRoundAdPaysTheRunsNutsAgainOnce()
    {
        Boot();
        UnityEngine.Random.InitState(3);

        // With seed 3 the run collects nuts and has ended within 20 s, so the end screen's Watch
        // button is there.
        Run("click Play", "wait 20");
        int runNuts = GameManager.Instance.CurrentRunData.nutsCollectedValue;
        Assert.True(runNuts > 0);
        Assert.Equal(runNuts, GameManager.Instance.PlayerData.Nuts);

        // Watching once doubles the wallet and shows x2; a second Watch adds nothing more.
        string shown = Run("click Watch", "wait 3", "show Nuts", "show Doubled", "click Watch", "wait 1");

        Assert.Contains("Nuts: " + 2 * runNuts, shown);
        Assert.Contains("Doubled: x2", shown);
        Assert.Equal(2 * runNuts, GameManager.Instance.PlayerData.Nuts);
    }

    [Fact]
    public void ScrollArrowsShowOnlyWhileMoreItemsLieThatWay()
    {
        // A ScrollRect is built by hand with content 300 wide, so the slider's arrows can be
        // checked on their own.
        ScrollRect scroll = new GameObject("Scroll").AddComponent<ScrollRect>();
        scroll.content = (RectTransform)new GameObject("Content", typeof(RectTransform)).transform;
        scroll.viewport = (RectTransform)new GameObject("Viewport", typeof(RectTransform)).transform;
        scroll.content.sizeDelta = new Vector2(300f, 100f);
        GameObject left = new GameObject("Left"), right = new GameObject("Right"), bar = new GameObject("Bar");
        bar.AddComponent<Slider>();
        Build.Add<ScrollViewSlider>(bar, ("scrollRect", scroll), ("leftArrow", left), ("rightArrow", right));
        Program.Wait(0.05f);
        Assert.False(left.activeSelf);
        Assert.True(right.activeSelf);

        // At the left end only the right arrow shows; at position 1 only the left arrow shows.
        scroll.horizontalNormalizedPosition = 1f;
        Program.Wait(0.05f);
        Assert.True(left.activeSelf);
        Assert.False(right.activeSelf);
    }
}
