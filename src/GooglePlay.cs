using UnityEngine;

/// <summary>
/// Reports each round's score to the Google Play leaderboard.
/// </summary>
public class GooglePlay : MonoBehaviour
{
    private const string LEADERBOARD_ID = "YOUR_GOOGLE_PLAY_LEADERBOARD_ID";

    public void HighScore(int score)
    {
        Social.ReportScore(score, LEADERBOARD_ID, success => print("Score reported: " + success));
    }
}
