/*
 * Opens the Play Games leaderboard, signing the local user in first when needed, and raises an
 * achievement's step count to at least a given value. Both go through PlayGamesPlatform.Instance.
 */
using GooglePlayGames;

/// <summary>
/// Play Games: the leaderboard, after signing in, and achievement progress.
/// </summary>
public class GPSManager : SingletonGame<GPSManager>
{
    public void AuthenticateAndShowLeaderBoard()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI();
            return;
        }
        // A failed sign-in shows nothing and is not retried here.
        PlayGamesPlatform.Instance.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                PlayGamesPlatform.Instance.ShowLeaderboardUI();
            }
        });
    }

    public void PutAchivement(string id, int value)
    {
        PlayGamesPlatform.Instance.SetStepsAtLeast(id, value, null);
    }
}
