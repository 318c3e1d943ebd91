// The menu's jobs, played through the example's scene and commands.
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using Xunit;

public class MenuTests
{
    [Fact]
    public void OpensOnTheMenuWithTheSavedScoresAndTheBanner()
    {
        // BannerView.requested is static and Player.Start does not reset it, so it is read before
        // the two starts below, and the test expects it to rise by exactly two, one for each
        // start.
        int banners = BannerView.requested;
        // The first start wipes the prefs so that the two saved values are the only ones; the
        // start with keepSave at 92 then reads them as a new launch would.
        Player.Start();
        Player.Save(ScoreManager.kHighScore, "7");
        Player.Save(ScoreManager.kCoins, "12");
        string screen = Player.Start(keepSave: true).Run("show");

        Assert.Contains("HighScore: 7", screen);
        Assert.Contains("Coins: 12", screen);
        Assert.Contains("buttons: Play Tutorial", screen);
        Assert.Equal(banners + 2, BannerView.requested);
    }

    [Fact]
    public void FreeGiftGivesThirtyCoinsThenCountsDown()
    {
        Game game = Player.Start();
        // A new player has not played a round, so the FreeGift button is not listed yet.
        Assert.DoesNotContain("FreeGift", game.Run("show"));

        // The trailing newline makes this match only the ready text, not the countdown "FREE GIFT
        // IN".
        Assert.Contains("FreeText: FREE GIFT\n", Player.Round(game));
        // The save was wiped at the start, so 30 coins here is exactly the gift.
        Assert.Contains("Coins: 30", game.Run("click FreeGift"));

        string screen = "";
        // Rounds are played, at most eight, until the countdown text appears; the expected text,
        // with its two spaces, is compared as it stands.
        for (int i = 0; i < 8 && !screen.Contains("FREE GIFT IN"); i++)
            screen = Player.Round(game);
        Assert.Contains("FreeText: FREE GIFT IN  00:10", screen);
        // The spaces around the name match only an entry in the buttons line, so this checks that
        // the button is gone, not the label.
        Assert.DoesNotContain(" FreeGift ", screen);
    }

    [Fact]
    public void EarnCoinsGivesSeventyFiveAfterTheVideo()
    {
        Game game = Player.Start();
        string screen = "";
        // Rounds are played, at most five, until EarnCoins is listed as a button.
        for (int i = 0; i < 5 && !screen.Contains(" EarnCoins "); i++)
            screen = Player.Round(game);

        Assert.Contains("Coins: 75", game.Run("click EarnCoins"));
        // Advertisement.shown records zones in order, so Last() is the video that just played for
        // the reward.
        Assert.Equal("rewardedVideoZone", Advertisement.shown.Last());
    }

    [Fact]
    public void HeroStoreUnlocksWithCoinsOrVideoAndSelects()
    {
        Player.Start();
        Player.Save(ScoreManager.kCoins, "30");
        Game game = Player.Start(keepSave: true);

        // With 30 coins saved and kept, the store is dragged to hero 4, which is shown locked, and
        // then to hero 3, priced at 25 coins; buying it leaves 30 - 25 = 5.
        Assert.Contains("StoreButton(locked)", game.Run("drag 4"));
        Assert.Contains("StoreButtonText: Unlock - 25 Coins", game.Run("drag 3"));
        string bought = game.Run("click StoreButton");
        Assert.Contains("Coins: 5", bought);
        Assert.Contains("UnlockText: Unlocked", bought);
        // A second click on the hero just unlocked selects it.
        Assert.Contains("StoreButtonText: Selected", game.Run("click StoreButton"));

        // Only a finished video unlocks.
        Advertisement.result = ShowResult.Skipped;
        // With the result set to Skipped, clicking to unlock hero 7 must leave it locked, as
        // checked at 147.
        game.Run("drag 7");
        game.Run("click StoreButton");
        // Advertisement.result is static, so it is set back before the next video; otherwise hero
        // 5 and later tests would see skipped videos.
        Advertisement.result = ShowResult.Finished;
        Assert.True(Items.instance.HeroLocked(7));
        Assert.Contains("StoreButtonText: Unlock - Video", game.Run("drag 5"));
        game.Run("click StoreButton");
        Assert.False(Items.instance.HeroLocked(5));
    }

    [Fact]
    public void RateOpensTheStoreAndIsRememberedAndNoPlaysAVideo()
    {
        Game game = Player.Start();
        // Rate opens the box, and RateYes closes it, opens a market URL and stores "rated" as "1"
        // in the secure prefs.
        Assert.Contains("RateText", game.Run("click Rate"));
        Assert.DoesNotContain("RateText", game.Run("click RateYes"));
        Assert.StartsWith("market://details?id=", Application.openedURLs.Last());
        Assert.Equal("1", SecurePlayerPrefs.GetString("rated", Items.KEY));

        game.Run("click Rate");
        // RateNo is expected to play the default video zone.
        game.Run("click RateNo");
        Assert.Equal("defaultVideoAndPictureZone", Advertisement.shown.Last());
    }

    [Fact]
    public void SoundTurnsOffAndOn()
    {
        Game game = Player.Start();
        // Each click toggles both pause and volume: off gives pause true and volume 0, and on
        // gives false and 1.
        game.Run("click Sound");
        Assert.True(AudioListener.pause);
        Assert.Equal(0, AudioListener.volume);
        game.Run("click Sound");
        Assert.False(AudioListener.pause);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void ReplayShowsTheWatchViewUntilARoundWasRecorded()
    {
        Game game = Player.Start();
        // No round has been recorded yet, so Replay opens the watch view.
        game.Run("click Replay");
        Assert.Equal("watch view", Kamcord.lastView);

        // Kamcord.frames is a static count compared as a difference; a round must add frames and
        // stop recording by its end, after which Replay opens the replay view.
        int frames = Kamcord.frames;
        Player.Round(game);
        Assert.True(Kamcord.frames > frames);
        Assert.False(Kamcord.recording);
        game.Run("click Replay");
        Assert.Equal("replay view", Kamcord.lastView);
    }

    [Fact]
    public void InterstitialShowsAtARoundsEndOnly()
    {
        // The count is read before the start; starting must show no interstitial, and one round
        // must show exactly one.
        int shown = InterstitialAd.shown;
        Game game = Player.Start();
        Assert.Equal(shown, InterstitialAd.shown);
        Player.Round(game);
        Assert.Equal(shown + 1, InterstitialAd.shown);
    }

    [Fact]
    public void InterstitialShowsWhenTheAdManagerIsReadBeforeItWakes()
    {
        Player.Start();
        // The scene is built with Build(false) and the instance is taken before Engine.Load and a
        // frame have run; ShowAd on that early reference must still show one interstitial.
        Engine.Unload();
        Scene.Build(false);
        CBAdManager ads = CBAdManager.instance;
        Engine.Load();
        Engine.Run(1);
        int shown = InterstitialAd.shown;
        ads.ShowAd();
        Assert.Equal(shown + 1, InterstitialAd.shown);
    }

    [Fact]
    public void ATweenHidesOnlyItsOwnPanelAndStopsOnceOffScreen()
    {
        Player.Start();
        Tweening tweening = new GameObject("Tweener").AddComponent<Tweening>();
        // The final argument asks the tween to hide its panel at the end. The second tween starts
        // on the same component while the first may still run and passes false, so the first must
        // end hidden and the second must stay active.
        tweening.pauseBeforeHide = true;
        GameObject first = new GameObject("First"), second = new GameObject("Second");
        tweening.StartTween(first, new Vector3(100, 0, 0), Vector3.zero, true);
        Engine.Run(1);
        tweening.StartTween(second, new Vector3(100, 0, 0), Vector3.zero, false);
        Engine.Run(1);
        Assert.False(first.activeSelf);
        Assert.True(second.activeSelf);

        // A hiding tween from x 2900 toward 3500 must hide the panel within two frames and leave x
        // below 3100, so it stops soon after leaving the screen rather than running on to 3500.
        tweening.StartTween(first, new Vector3(2900, 0, 0), new Vector3(3500, 0, 0), true);
        Engine.Run(2);
        Assert.False(first.activeSelf);
        Assert.True(first.transform.localPosition.x < 3100);
    }

    [Fact]
    public void EachPromoBoxCloses()
    {
        Game game = Player.Start();
        // Closing the first promo must leave the second open; each close button removes only its
        // own box.
        string screen = game.Run("click PromoClose");
        Assert.DoesNotContain("PromoText", screen);
        Assert.Contains("Promo2Text", screen);
        Assert.DoesNotContain("Promo2Text", game.Run("click Promo2Close"));
    }

    [Fact]
    public void BackQuitsFromTheMenuOnlyAndLogsTheLifetimeScore()
    {
        Game game = Player.Start();
        game.Run("click Play");
        // Back during a round must not quit. After eight seconds an enemy has ended the round, and
        // back on the menu quits and logs LifeScore as the last analytics event.
        game.Run("back");
        Assert.False(Engine.HasQuit);

        game.Run("wait 8");
        game.Run("back");
        Assert.True(Engine.HasQuit);
        Assert.Equal("LifeScore", Analytics.events.Last().name);
    }
}
