// The hero and the round: PlayerController, SpawnController and Game2PlayerController.
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
    [Fact]
    public void ASwipeTowardAnEnemyKillsItAndTowardNothingKillsNothing()
    {
        Game game = Player.Start();
        // Appending a newline lets an empty enemies line match even when it ends the screen, so no
        // enemies are listed before Play.
        Assert.Contains("enemies:\n", game.Run("show") + "\n");
        game.Run("click Play");
        // Each enemy entry is its direction then its distance; time advances in 0.1 steps until
        // one is at 2.0.
        while (!game.Enemies().Any(e => e.EndsWith(" 2.0")))
            game.Run("wait 0.1");
        string side = game.Enemies().First(e => e.EndsWith(" 2.0"));

        // The opposite direction is swiped first and must score nothing; the swipe toward the
        // enemy then makes the score 1.
        string away = side.StartsWith("up") ? "down" : side.StartsWith("down") ? "up" : side.StartsWith("left") ? "right" : "left";
        string missed = game.Run("swipe " + away);
        Assert.Equal("0", Player.Value(missed, "Score"));
        string hit = game.Run("swipe " + side.Split(' ')[0]);
        Assert.Equal("1", Player.Value(hit, "Score"));
        // The first three characters of LevelMeter are parsed with the invariant culture so the
        // decimal point reads the same anywhere; the kill must raise the meter.
        Assert.True(float.Parse(Player.Value(hit, "LevelMeter")[..3], CultureInfo.InvariantCulture) > float.Parse(Player.Value(missed, "LevelMeter")[..3], CultureInfo.InvariantCulture));
    }

    [Fact]
    public void AKillOnTheBonusMapGivesACoin()
    {
        Game game = Player.Start();
        game.Run("click Play");
        // Forcing the bonus map makes the next kill give one coin.
        Object.FindObjectOfType<SpawnController>().SetBonusMap(true);
        Player.KillNext(game);
        Assert.Equal(1, ScoreManager.instance.GetCurrentCoin());
    }

    [Fact]
    public void AnEnemyLeftAloneEndsTheRoundOnce()
    {
        Game game = Player.Start();
        game.Run("click Play");
        Player.KillNext(game);
        // After one kill, eight seconds lets an enemy reach the hero, and the menu must show 1 as
        // both last and high score, with the high score saved in the secure prefs.
        string screen = game.Run("wait 8");

        Assert.Contains("LastScore: 1", screen);
        Assert.Contains("HighScore: 1", screen);
        Assert.Contains("FreeText: FREE GIFT", screen);
        Assert.Contains(" Play ", screen);
        Assert.Equal("1", SecurePlayerPrefs.GetString(ScoreManager.kHighScore, Items.KEY));
    }

    [Fact]
    public void EnemiesReachingTogetherEndTheRoundOnce()
    {
        Game game = Player.Start();
        game.Run("click Play");
        PlayerController hero = Object.FindObjectOfType<PlayerController>();
        // Two deaths in the same frame must count as one.
        hero.Die(1, Vector2.zero);
        hero.Die(1, Vector2.zero);
        game.Run("wait 1");
        Assert.Equal(1, hero.GetDeathCount());
    }

    [Fact]
    public void KillsRaiseTheLevelAndAShakeKillsEveryEnemyOnScreen()
    {
        Game game = Player.Start();
        game.Run("click Play");
        string screen = "";
        // Up to eight kills are made until Level 2 shows, and the level up brings FuryAlert.
        for (int i = 0; i < 8 && !screen.Contains("LevelText: Level 2"); i++)
            screen = Player.KillNext(game);
        Assert.Contains("LevelText: Level 2", screen);
        Assert.Contains("FuryAlert:", screen);

        // Time advances until two enemies are within 5 units; a shake must then clear them all,
        // drop FuryAlert, and add one point per enemy, so 2 is added to the score.
        while (OnScreen(game) < 2)
            screen = game.Run("wait 0.1");
        int score = int.Parse(Player.Value(screen, "Score"));
        screen = game.Run("shake");
        Assert.Equal(0, OnScreen(game));
        Assert.DoesNotContain("FuryAlert:", screen);
        Assert.Equal((score + 2).ToString(), Player.Value(screen, "Score"));
    }

    /// <summary>
    /// An enemy counts as on screen when its distance is under 5.
    /// </summary>
    static int OnScreen(Game game) => game.Enemies().Count(e => float.Parse(e.Split(' ')[1], CultureInfo.InvariantCulture) < 5);

    [Fact]
    public void TheSelectedHeroIsTheHeroAfterARestart()
    {
        Player.Start();
        Player.Save(ScoreManager.kCoins, "30");
        Game game = Player.Start(keepSave: true);
        // Hero 3 costs 25 of the 30 saved coins, and the second click selects it as Boxer; a kept
        // start must keep Boxer as the hero and selected in the store.
        game.Run("drag 3");
        game.Run("click StoreButton");
        Assert.Contains("hero: Boxer", game.Run("click StoreButton"));

        game = Player.Start(keepSave: true);
        Assert.Contains("hero: Boxer", game.Run("show"));
        Assert.Contains("StoreButtonText: Selected", game.Run("drag 3"));
    }

    [Fact]
    public void TheSecondModesHeroKillsWithSwipes()
    {
        // The second mode uses its own hero controller, and its first kill must still make the
        // score 1.
        Game game = Player.Start(game2: true);
        game.Run("click Play");
        Assert.Contains("Score: 1", Player.KillNext(game));
    }
}
