// What is saved: coins and the high score in encrypted prefs, and heroes unlocked by a score.
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void PrefsHoldNoPlainCoinsOrHighScoreAndASecondStartShowsThem()
    {
        Game game = Player.Start();
        // One kill and the free gift give a high score of 1 and 30 coins. The prefs file must not
        // hold either as plain JSON, and a plain GetString must not return 30.
        Player.Round(game, kills: 1);
        game.Run("click FreeGift");

        string file = File.ReadAllText(PlayerPrefs.path);
        Assert.DoesNotContain("\"current_coins\":\"30\"", file);
        Assert.DoesNotContain("\"high_score\":\"1\"", file);
        Assert.NotEqual("30", PlayerPrefs.GetString(ScoreManager.kCoins));

        // A kept start reads both back through SecurePlayerPrefs.
        string screen = Player.Start(keepSave: true).Run("show");
        Assert.Contains("Coins: 30", screen);
        Assert.Contains("HighScore: 1", screen);
    }

    [Fact]
    public void AScoreUnlocksOnlyTheScoreHeroesItReaches()
    {
        Game game = Player.Start();
        // A score of 3 must make hero 2 selectable while hero 1 stays locked, and heroes 5 and 6
        // stay locked too.
        Player.Round(game, kills: 3);

        Assert.Contains("StoreButtonText: Select\n", game.Run("drag 2"));
        Assert.Contains("StoreButton(locked)", game.Run("drag 1"));
        Assert.True(Items.instance.HeroLocked(5));
        Assert.True(Items.instance.HeroLocked(6));
    }
}
