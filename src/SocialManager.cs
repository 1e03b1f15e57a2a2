/*
 * Keeps one persistent object that activates Google Play Games as the Social platform, signs the
 * user in and drives the leaderboard and achievement screens. Every public call returns early in
 * the editor or while disable is set. A call made while signed out either starts sign-in or, for
 * scores, does nothing. Scores go to one of two leaderboard IDs, chosen by the current game mode.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class SocialManager : MonoBehaviour
{
	private bool disable;
	public static SocialManager Instance;
	private string leaderboardID = "com.weldarex.tunich.l.highscore";
    private string leaderboardClassic = "com.weldarex.tunich.l.highscore";
    private string leaderboardHard = "com.weldarex.tunich.l.highscore.hard";

    /// <summary>
    /// The first instance survives scene loads, and any later copy destroys its own object, so only
    /// one keeps the platform state.
    /// </summary>
    private void Awake()
	{
        if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (this.gameObject);
		} else {
			Destroy(this.gameObject);
		}
	}

    // Use this for initialization
    void Start()
	{
		disable = false;
		if (disable) {
			return;
		}

        leaderboardClassic = "YOUR_CLASSIC_LEADERBOARD_ID";
        leaderboardHard = "YOUR_HARD_LEADERBOARD_ID";

        PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
		Authenticate ();
	}

	public void Authenticate () {
		if (Application.isEditor || disable) {
			return;
		}
		if(Social.localUser.authenticated) {
			return;
		}
		Social.localUser.Authenticate(ProcessAuthentication);
	}

	void ProcessAuthentication(bool success)
	{
		if (success) {
			Debug.Log("Authenticated, checking achievements");
		}else {
			Debug.Log("Failed to authenticate");
		}
	}
	/// <summary>
	/// When the user is signed out, this starts sign-in instead of showing the UI, so the caller
	/// must invoke it again afterwards.
	/// </summary>
	public void ShowLeaderBoard()
	{
		if (Application.isEditor || disable) {
			return;
		}
		if (Social.localUser.authenticated) {
			Social.ShowLeaderboardUI ();
		} else {
			Authenticate();
		}
	}

	public void ShowAchievement()
	{
		if (Application.isEditor || disable) {
			return;
		}
		if (Social.localUser.authenticated) {
			Social.ShowAchievementsUI ();
		} else {
			Authenticate();
		}
	}

    public void RecordAScore(int result)
    {
		if (Application.isEditor || disable) {
			return;
		}
		if (Social.localUser.authenticated) {
            // Mode 0 submits to the classic board and any other mode to the hard board, using the
            // IDs assigned in Start.
            if (GameSettingsHandler.GAMEMODE.Equals(0))
            {
                leaderboardID = leaderboardClassic;
            }
            else {
                leaderboardID = leaderboardHard;
            }
            Social.ReportScore (result, leaderboardID, (bool success) => {
				if(success) {
					Debug.Log("Recorded score to leaderboard");
				} else {
					Debug.Log("Error: not recorded score to leaderboard");
				}
			});
		}
	}

}
