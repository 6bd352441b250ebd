/*
 * Drives the menu screen. The rate, other-games and site buttons print the addresses they open,
 * and Escape raises the exit dialogue. The tests also cover purchase and restore answers, the
 * vibration and sound toggles, the banner and interstitial ads that follow scene changes, the
 * widening aligner panel, and the locker that swallows presses.
 */
using System.Linq;
using System.Text.RegularExpressions;
using OBTAVEL;
using OBTAVEL.PopularNotify;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuBackShowsExitDialogueAndButtonsOpenTheirAddresses()
    {
        using var g = new Game();
        Assert.Contains("Open URL: market://details?id=com.JalneVan.HippoFirePatrol", g.Do("tap Rate"));
        // Taps OtherGame1 to OtherGame6 and joins what they print. The regex must find six
        // different store-details addresses, so no two buttons share one.
        string others = string.Concat(Enumerable.Range(1, 6).Select(i => g.Do("tap OtherGame" + i)));
        Assert.Equal(6, Regex.Matches(others, "Open URL: market://details\\?id=com\\.\\w+\\.\\w+").Select(m => m.Value).Distinct().Count());
        Assert.Contains("Open URL: http://www.developer.example/", g.Do("click OpenURL"));

        // EscButton is tapped after the dialogue was cancelled, and ExitSubmit then quits, which
        // stops the engine loop.
        g.Do("key Escape");
        Assert.True(Game.Shown("ExitSubmit"));
        g.Do("tap ExitCancel");
        Assert.False(Game.Shown("ExitSubmit"));
        g.Do("tap EscButton");
        Assert.Contains("Application quit", g.Do("tap ExitSubmit"));
        Assert.False(EngineLoop.Running);
    }

    [Fact]
    public void PurchaseIsAnsweredUnpaidAndTheTogglesSwitch()
    {
        using (var g = new Game())
        {
            // Purchase is cancelled both from the tap and from the button click. On the default
            // platform the restore button and the music toggle stay off screen.
            Assert.Contains("Purchase SKU_ADMOB: cancelled", g.Do("tap Purchase"));
            Assert.Contains("Purchase SKU_ADMOB: cancelled", g.Do("click PurchaseButton"));
            Assert.True(Game.Shown("Purchase") && Game.Shown("PurchaseButton") && Game.Shown("BannerPanel"));
            Assert.False(Game.Shown("RestorePurchaseButton") || Game.Shown("MusicToggle"));

            // Vibration fires only for the toggle's own click, not for another button's click.
            Assert.Contains("Vibrate 20 ms", g.Do("click VibroToggle"));
            Assert.DoesNotContain("Vibrate", g.Do("click OpenURL"));

            // The first toggle click mutes, so Rate's click sound is printed as muted; the second
            // click unmutes.
            g.Do("click SoundToggle");
            Assert.Contains("Sound: click (FX, muted)", g.Do("tap Rate"));
            g.Do("click SoundToggle");
            Assert.Contains("Sound: click (FX)", g.Do("tap Rate"));
        }
        // The platform is switched before the second Game so that the restore button is live.
        // Game.Dispose sets it back to Android when the block ends.
        Application.platform = RuntimePlatform.IPhonePlayer;
        using (var ios = new Game())
            Assert.Contains("Restore purchases: nothing bought", ios.Do("click RestorePurchaseButton"));
    }

    [Fact]
    public void BannerFollowsTheLayoutsAndOffersShowOnChanges()
    {
        using var g = new Game();
        // The menu shows the banner at the top with its panel at y 4. Panel width is 320*8/1080 +
        // 50*8/1080*0.2 ≈ 2.370 + 0.074 = 2.444, and its offset is −(50*8/1080)/2 ≈ −0.185.
        Assert.Contains("Banner shown at TOP_CENTER", g.Output);
        Assert.DoesNotContain("Interstitial", g.Output);
        var panel = Game.Get<BoxCollider2D>("BannerPanel");
        Assert.Equal(4f, panel.transform.position.y, 3);
        Assert.Equal(320 * 8f / 1080 + 50 * 8f / 1080 * 0.2f, panel.size.x, 3);
        Assert.Equal(-50 * 8f / 1080 / 2, panel.offset.y, 3);

        string garage = g.ToGarage();
        Assert.Contains("Banner shown at BOTTOM_CENTER", garage);
        Assert.Contains("Interstitial ad shown", garage);
        // Forcing the offer makes the next scene change, Escape back to the menu, open HomeADSBox.
        // The road trip after it opens none and hides the banner.
        HomeAdsOffer.ForceShowNextScene();
        Assert.Contains("Offer scene opened: HomeADSBox", g.Do("key Escape"));
        Assert.DoesNotContain("HomeADSBox", g.ToRoad());
        Assert.Contains("Banner hidden", g.Output);
    }

    [Fact]
    public void AlignerTakesHalfTheWidthBeyondSixteenByNine()
    {
        using var g = new Game();
        var panel = Game.Get<RectTransform>("AlignerPanel");
        Assert.Equal(0, panel.sizeDelta.x);
        // At 1080 high, 16:9 is 1920 wide. A 2160 screen is 240 wider, and half of that gives the
        // aligner 120. Going back to 1920 returns it to 0.
        g.Do("screen 2160 1080");
        Assert.Equal(120, panel.sizeDelta.x, 3);
        g.Do("screen 1920 1080");
        Assert.Equal(0, panel.sizeDelta.x);
    }

    [Theory]
    [InlineData(GameManager.Scenes.ChoiceApparatus)]
    [InlineData(GameManager.Scenes.Forest)]
    public void EmptyScreensGoBackToTheMenu(GameManager.Scenes scene)
    {
        using var g = new Game();
        GameManager.Instance.LayoutTransition(scene);
        g.Do("key Escape");
        Assert.Equal(GameManager.Scenes.Menu, GameManager.Instance.gLayout.scene);
    }

    [Fact]
    public void LockerBlocksWhatLiesBelowAndDraggingOffCancels()
    {
        using var g = new Game();
        // While the exit dialogue is up, the tap at 0 −0.5 must not reach the menu beneath. A
        // press dragged away to 3 1 before release, and a press cut off by suspend, both leave the
        // scene as Menu with Play on its first sprite. A plain tap on Play afterwards still
        // reaches the garage.
        g.Do("key Escape", "tap 0 -0.5", "tap ExitCancel", "down 0 -0.5", "move 3 1", "up", "down 0 -0.5", "suspend", "up");
        Assert.Equal(GameManager.Scenes.Menu, GameManager.Instance.gLayout.scene);
        var play = Game.Get<ButtonController>("Play");
        Assert.Same(play.sprites[0], play.GetComponent<SpriteRenderer>().sprite);
        g.Do("tap Play");
        Assert.Equal(GameManager.Scenes.Garage, GameManager.Instance.gLayout.scene);
    }
}
