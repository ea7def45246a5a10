/*
 * Wraps Google Play Games services behind Unity's Social API to give one singleton for sign-in,
 * leaderboards and achievements. Authenticate activates the Play Games platform and starts
 * sign-in, and its callback stores the outcome in mIsAuthenticated. That flag only stops repeat
 * Authenticate calls, while the leaderboard methods ask IsAuthorized, which reads Social.localUser
 * directly. Score and achievement reports run asynchronously and only log whether they succeeded.
 * A JSON result describing the player's own leaderboard standing is parsed into a success flag and
 * a rank, which are broadcast through the static ReceiveOwnLeaderBoardEvent.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using System.Runtime.InteropServices;
using System.Collections.Generic;

/// <summary>
/// 実績マネージャー
/// </summary>
public class AchievementsManager : EL_Singleton<AchievementsManager>
{
    public enum LeaderBoardUserScope
    {
        /// <summary>
        /// Values count up from 0, so GLOBAL is 0 and FRIEND is 1.
        /// </summary>
        GLOBAL = 0,
        FRIEND,
    }
    public enum LeaderBoardTimeScope
    {
        /// <summary>
        /// Values count up from 0: DAILY 0, WEEKLY 1, ALLTIME 2.
        /// </summary>
        DAILY = 0,
        WEEKLY,
        ALLTIME,
    }
    #region Public

    // リーダーボードのScoreID
    public const string LEADER_BOARD_SCORE_ID = "jp.pridarix.tamausajump";

    /// <summary>
    /// 認証する
    /// </summary>
    public void Authenticate()
    {
        // Returns early only after a sign-in callback has reported success, so a call after a
        // failed attempt tries again.
        if (mIsAuthenticated)
        {
            return;
        }
        // Activate makes PlayGamesPlatform the Social.Active implementation, which the casts in
        // ShowLeaderBoard and SendAchievement depend on.
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(ProcessAuthentication);
    }

    /// <summary>
    /// 認証されているかどうか取得
    /// </summary>
    /// <returns>認証されているかどうか(true→認証されている, false→認証されていない)</returns>
    public bool IsAuthorized()
    {
        // Checks localUser for null before reading its authenticated property.
        if (Social.localUser == null)
        {
            return false;
        }
        return Social.localUser.authenticated;
    }
    /// <summary>
    /// 認証しているかどうか取得する
    /// </summary>
    public bool IsAuthorizing()
    {
        return true;
    }
    /// <summary>
    /// リーダーボード表示
    /// </summary>
    public void ShowLeaderBoard(string iBoardID)
    {
        // When the user is not signed in, the method returns without showing anything and without
        // telling the caller.
        if (!IsAuthorized())
        {
            return;
        }

        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(iBoardID);
    }
    public void SendScore(string iBoardID, long score)
    {
        if (!IsAuthorized())
        {
            return;
        }

        // ReportScore completes later, and its callback only logs, so the caller never learns the
        // outcome.
        Social.ReportScore(score, iBoardID, (bool success) =>
        {
            EvvaRio.GameDebug.Log(success ? "Reported score successfully" : "Failed to report score");
        });
    }
    /// <summary>
    /// 自分のリーダーボード状態リクエスト
    /// </summary>
    public void RequestOwnLeaderBoardStateGlobalWeekly(string iLeaderBoardID)
    {
        RequestOwnLeaderBoardState(iLeaderBoardID, LeaderBoardUserScope.GLOBAL, LeaderBoardTimeScope.WEEKLY);
    }
    /// <summary>
    /// AllTimeリクエスト
    /// </summary>
    public void RequestOwnLeaderBoardStateGlobalAllTime(string iLeaderBoardID)
    {
        RequestOwnLeaderBoardState(iLeaderBoardID, LeaderBoardUserScope.GLOBAL, LeaderBoardTimeScope.ALLTIME);
    }
    /// <summary>
    /// 自分のリーダーボードの状態を取得する
    /// </summary>
    public void RequestOwnLeaderBoardState(string iLeaderBoardID, LeaderBoardUserScope iUserScope, LeaderBoardTimeScope iTimeScope)
    {
        if (!IsAuthorized())
        {
            return;
        }
    }

    /// <summary>
    /// 実績送信(flow)
    /// </summary>
    public void SendAchievement(string iBoardID, float iRate)
    {
        ((PlayGamesPlatform)Social.Active).IncrementAchievement(iBoardID, (int)iRate, (bool iSuccess) =>
        {
            // The increment passed above is iRate truncated toward zero by the int cast, so 2.9
            // adds 2 steps; this callback only logs the outcome.
            EvvaRio.GameDebug.Log(iSuccess ? "実績送信成功" : "実績送信失敗");
        });
    }
    /// <summary>
    /// 実績表示
    /// </summary>
    public void ShowAchievement()
    {
        // Opens the achievements screen of whichever platform Social.Active currently is.
        Social.ShowAchievementsUI();
    }
    /// <summary>
    /// 自分の状態をJsonで認識
    /// </summary>
    private void ReceiveOwnLeaderBoardState(string iResultJson)
    {
        // レスポンス
        bool success = false;
        long rank = 0;
        LitJson.JsonData json = LitJson.JsonMapper.ToObject<LitJson.JsonData>(iResultJson);
        // When the result entry is null, the method returns without raising
        // ReceiveOwnLeaderBoardEvent.
        if (json["resut"] == null)
        {
            return;
        }
        string result = json["resut"].ToString();
        // Only "SUCCEED" sets success and reads the rank, so {"resut":"SUCCEED","rank":12} gives
        // (true, 12); "UNREGISTERED", "FAILED" or any other value gives (false, 0).
        switch (result)
        {
            case "SUCCEED":
                // 成功
                success = true;
                // A rank that does not parse as an integer makes long.Parse throw, so the event is
                // not raised.
                rank = long.Parse(json["rank"].ToString());
                break;
            case "UNREGISTERED":
                // スコア未登録
                success = false;
                break;
            case "FAILED":
                // 取得失敗
                success = false;
                break;
        }
        Debug.Log(success + " Rank :" + rank);
        // コールバック
        ReceiveOwnLeaderBoardEvent.Invoke(success, rank);
    }

    /// <summary>
    /// 自分のリーダーボードの状態を受け取ったときに呼ばれる
    /// // success == true の場合、 rank に順位が入ってます
    /// bool success = false;
    /// long rank = 0;
    /// </summary>
    /// <returns>引数：bool - 成功したかどうか , long - 順位</returns>
    public static DelegateEvent<bool, long> ReceiveOwnLeaderBoardEvent = new DelegateEvent<bool, long>(delegate (bool iResult, long iRank) { });

    // ネイティブ実績機能呼び出し
    [DllImport("__Internal")]
    private static extern void _ReportAchievement(string achievementID, float progress);


    #endregion


    #region Private

    /// <summary>
    /// Set by ProcessAuthentication and cleared by Initialize, and read only by Authenticate.
    /// </summary>
    bool mIsAuthenticated;

    private static DelegateEvent<bool, long> fq;


    /// <summary>
    /// 認証コールバック
    /// </summary>
    /// <param name="iSuccess"></param>
    private void ProcessAuthentication(bool iSuccess)
    {
        // Each sign-in callback overwrites the flag, so a later failure clears an earlier success.
        mIsAuthenticated = iSuccess;

        EvvaRio.GameDebug.Log(iSuccess ? "認証成功" : "認証失敗");
    }

    /// <summary>
    /// 初期化
    /// </summary>
    protected override void Initialize()
    {
        // Override of the singleton base class's initialization hook; it starts the object as not
        // signed in.
        mIsAuthenticated = false;
    }

    // デリゲート(ハンドルしとく)
    private static System.Action<bool> fr;
    private static System.Action<bool> fs;

    // 取得したスコア
    private static Dictionary<string, int> ft;

    #endregion
}
