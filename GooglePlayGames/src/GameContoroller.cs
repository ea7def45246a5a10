/*
 * Tracks one run in the scene. Start loads the save and records each achievement's progress.
 * Update syncs the global pause with whether the pause menu is open, starts the run on the first
 * click, and keeps the score as the furthest whole distance from the start z. Pickups call
 * AddCoin, AddItem, AddCharacter and UseKey, which change the Player data directly. GameEnd runs
 * only once: it records and saves the run, reports to the achievements service, and after
 * resultDelay opens the result menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EvvaRio;

/// <summary>
/// Runs one run in the Title scene: a tap starts it, the score is the distance reached, coins,
/// items and keys go to the player, and GameEnd saves the records, reports them and shows the
/// result menu. The game is paused while the pause menu is open.
/// </summary>
public class GameContoroller : MonoBehaviour
{
    /// <summary>
    /// Keys are counted as this item ID in the player's item lists.
    /// </summary>
    public int keyID = 2101;
    public string pauseMenuName = "Menu_Pause";
    public string resultMenuName = "Menu_Result";
    // 死亡から結果表示までの秒数
    public float resultDelay = 1.5f;

    private PlayerController player;
    private float startZ;
    private int score;
    private int runCoin;
    private bool isStart;
    private bool isEnd;
    private bool isPause;
    /// <summary>
    /// Every pickup of the run, in order and with repeats; AcquisitionList removes the repeats
    /// itself.
    /// </summary>
    private List<int> runItems = new List<int>();
    // 走る前の実績の達成率(整数%)、GameEnd はこの差分だけ送る
    private List<int> achieveRates = new List<int>();

    void Start()
    {
        GameData.GetInstance().Load();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        startZ = player.transform.position.z;
        Player.GetPlayer().SetIsNewRecord(false);
        foreach (Achieve achieve in Achieve.GetAchieveList())
        {
            // The cast truncates, so 45.9 becomes 45; GameEnd truncates the same way, so the two
            // values can be compared.
            achieveRates.Add((int)AchieveController.GetAchieveController().CheckAchieve(achieve));
        }
    }

    void Update()
    {
        // ポーズメニューが開いている間は停止
        bool pause = MenuManager.GetMenu<Menu>(pauseMenuName) != null;
        // Game.SetPause is called only when the state changes, not on every frame.
        if (pause != isPause)
        {
            isPause = pause;
            Game.SetPause(pause);
        }

        // isStart is never cleared, so a run starts at most once per scene, and never while paused
        // or after the end.
        if (!isStart && !isEnd && !isPause && Input.GetMouseButtonDown(0))
        {
            isStart = true;
            player.SetIsActive(true);
            // 初回プレイの結果の後、次の走行から初回ではない
            if (Player.GetPlayer().GetPlayCount() > 0)
            {
                // The flag clears only after at least one finished run, so the first run stays
                // marked as first.
                Player.GetPlayer().SetIsFirstPlay(false);
            }
        }

        if (isStart && !isEnd)
        {
            // Max stops the score from falling when the player steps back: start 0, reach 12.4,
            // then back to 11, and the score stays 12.
            score = Mathf.Max(score, Mathf.RoundToInt(player.transform.position.z - startZ));
        }
    }

    void OnDestroy()
    {
        // Leaving the scene while paused clears the pause, so the next scene does not start
        // paused.
        if (isPause)
        {
            Game.SetPause(false);
        }
    }

    public bool GetIsPause()
    {
        return isPause;
    }

    public int GetScore()
    {
        return score;
    }

    public List<int> GetRunItems()
    {
        // This returns the live list, not a copy.
        return runItems;
    }

    public void AddCoin(int coin)
    {
        runCoin += coin;
        Player.GetPlayer().SetCoin(Player.GetPlayer().GetCoin() + coin);
    }

    /// <summary>
    /// Adds one of the item to the player's items (at most Common.maxItems); isChest counts an
    /// opened chest.
    /// </summary>
    public void AddItem(int id, bool isChest)
    {
        Player data = Player.GetPlayer();
        List<int> items = data.GetAcquisitionItem();
        List<int> numbers = data.GetAcquisitionNumber();
        // The item list and the count list are parallel, so this index is the item's position in
        // both.
        int index = items.IndexOf(id);
        if (index < 0)
        {
            items.Add(id);
            numbers.Add(1);
            // An item owned for the first time is also marked as new.
            data.GetNewItemsID().Add(id);
        }
        else
        {
            // The count stops at Common.maxItems, but itemGetCount below still goes up.
            numbers[index] = Mathf.Min(numbers[index] + 1, Common.maxItems);
        }
        data.SetItemGetCount(data.GetItemGetCount() + 1);
        if (isChest)
        {
            data.SetOpenChestCount(data.GetOpenChestCount() + 1);
        }
        runItems.Add(id);
    }

    /// <summary>
    /// A character got in the run is owned from now on and remembered as the last one opened.
    /// </summary>
    public void AddCharacter(int id)
    {
        // Only flags are set; the acquisition lists are not changed here.
        Player.GetPlayer().SetLastOpenCharacter(id);
        Player.GetPlayer().SetIsGetCharacter(true);
    }

    public int GetKeyNumber()
    {
        int index = Player.GetPlayer().GetAcquisitionItem().IndexOf(keyID);
        // With no key entry, the count is 0.
        return index < 0 ? 0 : Player.GetPlayer().GetAcquisitionNumber()[index];
    }

    public void UseKey()
    {
        int index = Player.GetPlayer().GetAcquisitionItem().IndexOf(keyID);
        // The key count never goes below zero.
        if (index >= 0 && Player.GetPlayer().GetAcquisitionNumber()[index] > 0)
        {
            Player.GetPlayer().GetAcquisitionNumber()[index]--;
        }
    }

    /// <summary>
    /// Reads the saved coins again and shows them.
    /// </summary>
    public void LoadCoin()
    {
        // Load overwrites the saved fields with the file's values, so coins added since the last
        // Save are replaced by the saved count.
        GameData.GetInstance().Load();
        GameObject coin = GameObject.Find("CoinText");
        if (coin != null)
        {
            coin.GetComponent<CoinNumberController>().SetCoins(Player.GetPlayer().GetCoin());
        }
    }

    void GameEnd()
    {
        // This guard keeps a second call from counting or saving the run twice.
        if (isEnd)
        {
            return;
        }
        isEnd = true;

        Player data = Player.GetPlayer();
        data.SetScore(score);
        // Only a strictly higher score counts, so equalling the best is not a new record.
        data.SetIsNewRecord(score > data.GetPersonalBest());
        if (data.GetIsNewRecord())
        {
            data.SetPersonalBest(score);
        }
        data.SetTotalScore(Mathf.Min(data.GetTotalScore() + score, Common.maxScore));
        data.SetTotalCoin(data.GetTotalCoin() + runCoin);
        data.SetPlayCount(data.GetPlayCount() + 1);
        data.SetTemPlayCount(data.GetTemPlayCount() + 1);
        // The records are saved before anything is reported.
        GameData.GetInstance().Save();

        AchievementsManager achievements = AchievementsManager.GetInstance();
        if (achievements != null)
        {
            // The score is always sent; achievements are sent only when authorized.
            achievements.SendScore(Common.googlePlayGameRankingID, score);
            if (achievements.IsAuthorized())
            {
                List<Achieve> achieves = Achieve.GetAchieveList();
                for (int i = 0; i < achieves.Count; i++)
                {
                    int rate = (int)AchieveController.GetAchieveController().CheckAchieve(achieves[i]);
                    // Only the gain made in this run is sent: 40 at Start and 55 now sends 15.
                    // This needs the same list, in the same order, as at Start.
                    achievements.SendAchievement(achieves[i].BoardID, rate - achieveRates[i]);
                }
            }
        }
        StartCoroutine(ShowResult());
    }

    private IEnumerator ShowResult()
    {
        // The delay lets the death play out before the result menu appears.
        yield return new WaitForSeconds(resultDelay);
        MenuManager.BootMenu(resultMenuName);
    }
}
