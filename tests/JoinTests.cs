// The first commit's parts that nothing joined (issue 7): encrypted prefs, promo boxes, score unlocks.
using System.IO;
using UnityEngine;
using Xunit;

public class JoinTests
{
    [Fact]
    public void PrefsHoldNoPlainCoinsOrHighScoreAndASecondStartShowsThem()
    {
        Game game = Player.Start();
        Player.Round(game, kills: 1);
        game.Run("click FreeGift");

        string file = File.ReadAllText(PlayerPrefs.path);
        Assert.DoesNotContain("\"current_coins\":\"30\"", file);
        Assert.DoesNotContain("\"high_score\":\"1\"", file);
        Assert.NotEqual("30", PlayerPrefs.GetString(ScoreManager.kCoins));

        string screen = Player.Start(keepSave: true).Run("show");
        Assert.Contains("Coins: 30", screen);
        Assert.Contains("HighScore: 1", screen);
    }

    [Fact]
    public void EachPromoBoxCloses()
    {
        Game game = Player.Start();
        string screen = game.Run("click PromoClose");
        Assert.DoesNotContain("PromoText", screen);
        Assert.Contains("Promo2Text", screen);
        Assert.DoesNotContain("Promo2Text", game.Run("click Promo2Close"));
    }

    [Fact]
    public void AScoreUnlocksOnlyTheScoreHeroesItReaches()
    {
        Game game = Player.Start();
        Player.Round(game, kills: 3);

        Assert.Contains("StoreButtonText: Select\n", game.Run("drag 2"));
        Assert.Contains("StoreButton(locked)", game.Run("drag 1"));
        Assert.True(Items.instance.HeroLocked(5));
        Assert.True(Items.instance.HeroLocked(6));
    }
}
