// The tutorial: its steps walk in one at a time and die to the swipe their hint asks for.
using UnityEngine;
using Xunit;

public class TutorialTests
{
    [Fact]
    public void EachHintsSwipeKillsItsStepAndTheMenuComesBackAfterTheLast()
    {
        Game game = Player.Start();
        game.Run("click Tutorial");
        // Each hint appears after two seconds. A wrong swipe leaves the step and its hint, and the
        // right swipe moves on.
        Assert.Contains("TutorialHint: Swipe UP", game.Run("wait 2"));
        Assert.Contains("TutorialHint: Swipe UP", game.Run("swipe down"));

        game.Run("swipe up");
        Assert.Contains("TutorialHint: Swipe RIGHT", game.Run("wait 2"));
        game.Run("swipe right");
        Assert.Contains("TutorialHint: Swipe LEFT", game.Run("wait 2"));
        // The tutorial steps are not EnemyController objects, so none are in the scene.
        Assert.Empty(Object.FindObjectsOfType<EnemyController>());

        string screen = game.Run("swipe left");
        // A second after the last step dies, the menu is back, and "Tutorial" appears only as a
        // button.
        screen = game.Run("wait 1");
        Assert.Contains(" Play ", screen);
        Assert.DoesNotContain("Tutorial", screen.Replace("buttons: Play Tutorial", ""));

        game.Run("click Play");
        game.Run("wait 3");
        // A real round after the tutorial must spawn enemies within three seconds.
        Assert.NotEmpty(Object.FindObjectsOfType<EnemyController>());
    }
}
