using UnityEngine;
using System.Collections;

/// <summary>
/// Sends scores to the online list that HighScore reads.
/// </summary>
public class HSController : MonoBehaviour
{
    private const string addScoreURL = "http://www.highscores.example/addscore.php?";

    public void SubmitScore(string name, int score, int civ, string id)
    {
        StartCoroutine(PostScore(name, score, civ, id));
    }

    IEnumerator PostScore(string name, int score, int civ, string id)
    {
        WWW hs_post = new WWW(addScoreURL + "name=" + WWW.EscapeURL(name) + "&score=" + score + "&civ=" + civ + "&id=" + WWW.EscapeURL(id));
        yield return hs_post;

        // A failed send is only logged; the next high score sends the best again.
        if (hs_post.error != null)
        {
            print("There was an error posting the high score: " + hs_post.error);
        }
    }
}
