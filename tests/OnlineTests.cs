// Online scores and the promotion banner, with the score server stand-in reached through
// http_proxy.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineTests
{
    [Fact]
    public void ANewHighScoreIsListedWithThePlayersOwnRowInYellow()
    {
        // Player.Start points http_proxy at this server's Port, so the game's requests reach it.
        ScoreServer server = new ScoreServer(0);
        Game game = Player.Start(server: server);
        // One kill makes a high score of 1. With no nickname saved the row shows "noname", and the
        // player's own row is tagged yellow.
        Player.Round(game, kills: 1);
        game.Run("click Scores");

        // The half-second wait lets the reply arrive, after which the loading label is gone.
        string screen = game.Run("wait 0.5");
        Assert.Contains("RowText: 1. noname 1 [yellow]", screen);
        Assert.DoesNotContain("Loading:", screen);
        // Each test stops the server it started.
        server.Stop();
    }

    [Fact]
    public void ASavedNicknameIsListedWhenTheBoxOpensAgain()
    {
        ScoreServer server = new ScoreServer(0);
        Player.Start();
        Player.Save(ScoreManager.kHighScore, "5");
        Game game = Player.Start(keepSave: true, server: server);
        game.Run("click Scores");
        // Typing a nickname and saving must close the nickname box; reopening the list shows the
        // saved high score of 5 under that name.
        game.Run("type Bob");
        Assert.DoesNotContain("Nickname", game.Run("click Save"));

        game.Run("click Scores");
        Assert.Contains("RowText: 1. Bob 5 [yellow]", game.Run("wait 0.5"));
        server.Stop();
    }

    [Fact]
    public void WithTheServerDownTheListStaysLoading()
    {
        // Without a server, the proxy points at closedPort, where the server was already stopped.
        // The list must stay on loading with no rows, and no promo Download button may appear.
        Game game = Player.Start();
        game.Run("click Scores");
        string screen = game.Run("wait 0.5");
        Assert.Contains("Loading: Loading...", screen);
        Assert.DoesNotContain("RowText", screen);
        Assert.DoesNotContain(" Download ", screen);
    }

    [Fact]
    public void ThePromoBannerShowsItsImageUntilDownloadedAndComesBackAfterClose()
    {
        ScoreServer server = new ScoreServer(0);
        Game game = Player.Start(server: server);
        Assert.Contains(" Download BannerClose", game.Run("show"));
        // Until the real image arrives, the banner sprite's texture is 1 pixel wide.
        Assert.Equal(1, Object.FindObjectsOfType<Image>().Single(i => i.gameObject.name == "BannerImage").sprite.texture.width);

        // Download opens the promo's market URL and hides the banner, and a later kept start must
        // not show it again.
        Assert.DoesNotContain("Download", game.Run("click Download"));
        Assert.Equal("market://details?id=com.example.promo", Application.openedURLs.Last());
        Assert.DoesNotContain("Download", Player.Start(keepSave: true, server: server).Run("show"));

        // For a new player, closing hides the banner only until the next start.
        game = Player.Start(server: server);
        Assert.DoesNotContain("BannerClose", game.Run("click BannerClose"));
        Assert.Contains(" Download BannerClose", Player.Start(keepSave: true, server: server).Run("show"));
        server.Stop();
    }
}
