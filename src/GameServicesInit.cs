/*
 * Connects the game to Google Play Games. It activates the platform on Start, signs the local user
 * in on request, opens the leaderboard and achievement screens, and reports scores and achievement
 * progress. Each UI and reporting method first checks Social.localUser.authenticated. When no user
 * is signed in, the UI methods start Authenticate instead, and the reporting methods send nothing.
 * Scores, diamond totals and the expert-mode flag come from the GameManager singleton; the flag
 * chooses the leaderboard and gates the expert achievements.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class GameServicesInit : Singleton<GameServicesInit>
{
    //GPGSIds
    string achievement_tunich = "ACHIEVEMENT_TUNICH_ID";
    string achievement_10th_tunich = "ACHIEVEMENT_10TH_TUNICH_ID";
    string achievement_25th_tunich = "ACHIEVEMENT_25TH_TUNICH_ID";
    string achievement_50th_tunich = "ACHIEVEMENT_50TH_TUNICH_ID";
    string achievement_100th_tunich = "ACHIEVEMENT_100TH_TUNICH_ID";
    string achievement_100_pts = "ACHIEVEMENT_100_PTS_ID";
    string achievement_500_pts = "ACHIEVEMENT_500_PTS_ID";
    string achievement_1000_pts = "ACHIEVEMENT_1000_PTS_ID";
    string achievement_2000_pts = "ACHIEVEMENT_2000_PTS_ID";
    string achievement_5000_pts = "ACHIEVEMENT_5000_PTS_ID";
    string achievement_10k_points = "ACHIEVEMENT_10K_POINTS_ID";
    string achievement_2500_diamonds = "ACHIEVEMENT_2500_DIAMONDS_ID";
    string achievement_5000_diamonds = "ACHIEVEMENT_5000_DIAMONDS_ID";
    string achievement_10000_diamonds = "ACHIEVEMENT_10000_DIAMONDS_ID";
    string achievement_share_score = "ACHIEVEMENT_SHARE_SCORE_ID";
    string achievement_reload = "ACHIEVEMENT_RELOAD_ID";
    string leaderboard_high_score = "LEADERBOARD_HIGH_SCORE_ID";
    string leaderboard_high_score_expert = "LEADERBOARD_HIGH_SCORE_EXPERT_ID";
    string achievement_1000_expert = "ACHIEVEMENT_1000_EXPERT_ID";
    string achievement_3000_expert = "ACHIEVEMENT_3000_EXPERT_ID";
    string achievement_6000_expert = "ACHIEVEMENT_6000_EXPERT_ID";
    string achievement_10k_expert = "ACHIEVEMENT_10K_EXPERT_ID";
    private void Start()
    {
        // Activate makes PlayGamesPlatform the provider behind the Social API that every other
        // method here calls.
        PlayGamesPlatform.Activate();
    }
    public void InitializeSingleton()
    {
        //Do Nothing
    }

    public void Authenticate()
    {
        // Returning early avoids starting a second sign-in while a user is already signed in.
        if(Social.localUser.authenticated)
        {
            return;
        }

        // Sign-in is asynchronous and its result arrives later in ProcessAuthentication, so the
        // user may still be signed out when this call returns.
        Social.localUser.Authenticate(ProcessAuthentication);
    }

    /// <summary>
    /// Only logs the sign-in outcome and starts no further work.
    /// </summary>
    void ProcessAuthentication(bool success)
    {
        if(success)
        {
            Debug.Log("Authenticated, checking achievements");
        }
        else
        {
            Debug.Log("Failed to authenticate");
        }
    }
    public void ShowLeaderBoard()
    {
        // When no user is signed in, no UI is shown and sign-in is started instead, so the player
        // must ask for the leaderboard again after signing in.
        if(Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            Authenticate();
        }
    }
    public void ShowAchievement()
    {
         if(Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            Authenticate();
        }
    }
    /// <summary>
    /// Sends GameManager's Get_lastReuslt value to one of two leaderboards, chosen by IsExpertMode.
    /// Both callbacks only log the result.
    /// </summary>
    void RecordAScore()
    {
        if(Social.localUser.authenticated)
        {
            if (!Singleton<GameManager>.Instance.IsExpertMode())
            {
                Social.ReportScore(Singleton<GameManager>.Instance.Get_lastReuslt(), leaderboard_high_score, (bool success) => {
                    if(success)
                    {
                        Debug.Log("Recorded score to leaderboard");
                    }
                    else
                    {
                        Debug.Log("Error: not recorded score to leaderboard");
                    }
                });
            }
            else
            {
                Social.ReportScore(Singleton<GameManager>.Instance.Get_lastReuslt(), leaderboard_high_score_expert, (bool success) => {
                    if (success)
                    {
                        Debug.Log("Recorded score to leaderboard");
                    }
                    else
                    {
                        Debug.Log("Error: not recorded score to leaderboard");
                    }
                });
            }
        }
    }

    void Update_Achivement_Tunich()
    {
        if(Social.localUser.authenticated)
        {
            // The first achievement is unlocked outright with 100 percent progress. The other four
            // are incremental and each advances one step per call, so when they unlock depends on
            // the step counts set for them on the service.
            Social.ReportProgress(achievement_tunich, 100.0f, (bool success) => {});
            PlayGamesPlatform.Instance.IncrementAchievement(achievement_10th_tunich, 1, (bool success) => {});
            PlayGamesPlatform.Instance.IncrementAchievement(achievement_25th_tunich, 1, (bool success) => {});
            PlayGamesPlatform.Instance.IncrementAchievement(achievement_50th_tunich, 1, (bool success) => {});
            PlayGamesPlatform.Instance.IncrementAchievement(achievement_100th_tunich, 1, (bool success) => {});
        }
    }

    /// <summary>
    /// Reports at most one points bracket per call because the ranges don't overlap: 100–499,
    /// 500–999, 1000–1999, 2000–4999, 5000–9999 and 10000 up. Expert achievements are added inside
    /// a bracket only when IsExpertMode is true. For example, 3500 in expert mode reports the
    /// 2000-point and 3000-expert achievements but not the 100, 500 or 1000 ones. Scores below 100
    /// send nothing.
    /// </summary>
    void Unlock_Achievement_points(int points)
    {
        if (Social.localUser.authenticated)
        {
            if (points >= 100 && points < 500)
            {
                Social.ReportProgress(achievement_100_pts, 100.0f, (bool success) => {});
            }
            else if (points >= 500 && points < 1000)
            {
                Social.ReportProgress(achievement_500_pts, 100.0f, (bool success) => {});
            }
            else if (points >= 1000 && points < 2000)
            {
                Social.ReportProgress(achievement_1000_pts, 100.0f, (bool success) => {});
                if (Singleton<GameManager>.Instance.IsExpertMode())
                {
                    Social.ReportProgress(achievement_1000_expert, 100.0f, (bool success) => {});
                }
            }
            else if (points >= 2000 && points < 5000)
            {
                Social.ReportProgress(achievement_2000_pts, 100.0f, (bool success) => {});
                // The 3000 threshold is checked inside the 2000–4999 bracket, so expert scores
                // from 2000 to 2999 report only the 2000-point achievement.
                if (points >= 3000 && Singleton<GameManager>.Instance.IsExpertMode())
                {
                    Social.ReportProgress(achievement_3000_expert, 100.0f, (bool success) => {});
                }
            }
            else if (points >= 5000 && points < 10000)
            {
                Social.ReportProgress(achievement_5000_pts, 100.0f, (bool success) => {});
                if (points >= 6000 && Singleton<GameManager>.Instance.IsExpertMode())
                {
                    Social.ReportProgress(achievement_6000_expert, 100.0f, (bool success) => {});
                }
            }
            else if (points >= 10000)
            {
                Social.ReportProgress(achievement_10k_points, 100.0f, (bool success) => {});
                if (Singleton<GameManager>.Instance.IsExpertMode())
                {
                    Social.ReportProgress(achievement_10k_expert, 100.0f, (bool success) => {});
                }
            }
            else
            {
                return;
            }
        }
    }

    /// <summary>
    /// Reads GetTotalDiamonds anew for each comparison and, like the points method, reports only
    /// the bracket the total falls in: 2500–4999, 5000–9999 or 10000 up. For example, 7000 reports
    /// only the 5000 achievement, and totals below 2500 send nothing.
    /// </summary>
    void Unlock_Achievement_diamonds()
    {
        if (Social.localUser.authenticated)
        {
            if (Singleton<GameManager>.Instance.GetTotalDiamonds() >= 2500 && Singleton<GameManager>.Instance.GetTotalDiamonds() < 5000)
            {
                Social.ReportProgress(achievement_2500_diamonds, 100.0f, (bool success) => {});
            }
            else if (Singleton<GameManager>.Instance.GetTotalDiamonds() >= 5000 && Singleton<GameManager>.Instance.GetTotalDiamonds() < 10000)
            {
                Social.ReportProgress(achievement_5000_diamonds, 100.0f, (bool success) => {});
            }
            else if (Singleton<GameManager>.Instance.GetTotalDiamonds() >= 10000)
            {
                Social.ReportProgress(achievement_10000_diamonds, 100.0f, (bool success) => {});
            }
            else
            {
                return;
            }
        }
    }

    void Unlock_Achievement_Share()
    {
        if (Social.localUser.authenticated)
        {
            // A one-step achievement; every later call reports 100 percent again.
            Social.ReportProgress(achievement_share_score, 100.0f, (bool success) => {});
        }
    }

    void Unlock_Achievement_Reload()
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress(achievement_reload, 100.0f, (bool success) => {});
        }
    }
}
