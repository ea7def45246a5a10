/*
 * Shows the player-character category as pages of icons, maxDisplay per page, and steps forward or
 * back through them with wraparound. Start finds the category whose Category equals
 * Common.playerCharacterCategoryName and splits its items into pages. It creates one
 * ViewCharacterIcon per slot of the first page, fills them, then replays the page saved on the
 * player by calling NextPage that many times. NextPage and BackPage hide every slot, refill only
 * as many as the new page holds, store the page back on the player and update the "current/total"
 * text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EvvaRio;

public class CharacterSelectMain : MonoBehaviour {
    /// <summary>
    /// キャラクターios
    /// </summary>
    public GameObject iconBase;
    // 切り替えるUIに貼り付けたテキストの入る変数。
    public Text       pageText;
    /// <summary>
    /// Slots per page; also the divisor for the page total in ChangePageText.
    /// </summary>
    public int        maxDisplay         = 6;
    public float      JudgmentCriteria   = 10f;
    private List<Item> characterList      = new List<Item>();
    private List<ViewCharacterIcon> characterView = new List<ViewCharacterIcon>();
    /// <summary>
    /// Items in characterList order, split into pages of at most maxDisplay; only the last page can
    /// be shorter.
    /// </summary>
    private List< List<Item> > eachPageItems  = new List< List<Item> >();
    private List<int> acquisitionItemID = new List<int>();
    private Vector2 touchBegin;
    private Vector2 touchEnd;
    /// <summary>
    /// Zero-based index into eachPageItems; it is 0 when Start runs.
    /// </summary>
    private int     pageNumber;
    private int     maxPage;

    // Use this for initialization
    void Start () {
        GameData.GetInstance().Load();

        List<Item> items = Item.GetItemList();
        List<ItemCategory> itemCategorys = ItemCategory.GetItemCategoryList();

        //プレイヤー情報から現在持っているアイテムを取得
        acquisitionItemID = Player.GetPlayer().GetAcquisitionItem();

        // Zero means no match here; if no category matches, only items with CategoryID 0 are
        // collected.
        int CategoryID = 0;

        foreach (ItemCategory itemCategory in itemCategorys)
        {
            if (itemCategory.Category == Common.playerCharacterCategoryName)
            {
                CategoryID = itemCategory.ID;
                break;
            }
        }

        if (CategoryID == 0)
        {
            Debug.LogError("Specified category was not found.");
        }

        foreach (Item item in items) {
            //キャラクターカテゴリのアイテムを取得
            if (item.CategoryID == CategoryID)
            {
                characterList.Add(item);
            }
        }

        int counter = 0;
        int allitem = 0;
        List<Item> pageitem = new List<Item>();

        // With maxDisplay 6 and 14 characters this gives pages of 6, 6 and 2; the allitem check
        // flushes the short last page.
        foreach (Item item in characterList){
            allitem++;
            counter++;
            pageitem.Add (item);
            //１ぺージの容量が最大値、もしくは全アイテムの容量
            if (counter == maxDisplay || allitem == characterList.Count) {
                eachPageItems.Add (pageitem);
                pageitem = new List<Item>();
                counter = 0;
            }
        }
        
        // The slot count comes from the first page, which is never smaller than any other; later
        // pages only reuse these slots.
        for (int i = 0; i < eachPageItems [0].Count; i++)
        {
            GameObject icon = Instantiate(iconBase);
            icon.transform.SetParent(this.transform, false);
            characterView.Add(icon.GetComponent<ViewCharacterIcon>());

            bool isGeted = false;
            foreach(int no in acquisitionItemID)
            {
                if (characterList[i].ID == no)
                {
                    isGeted = true;
                }
                
            }
            characterView[i].SetCharacterData (eachPageItems[0][i], isGeted);
        }

        ChangePageText (pageNumber, characterList.Count);
        //page情報を一つずつ次へやって進める
        int page = Player.GetPlayer().GetPage();
        // Each call advances from page 0 and saves again. With 3 pages and a saved page of 4, the
        // steps go 1, 2, 0, 1 and end on page 1.
        for (int i = 0; i < page; i++)
        {
            NextPage();
        }
    }
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// 次のページへ
    /// </summary>
    public void NextPage()
    {
        // Wraps from the last page back to the first.
        pageNumber++;

        if (pageNumber >= eachPageItems.Count)
        {
            pageNumber = 0;
        }

        Player.GetPlayer().SetPage(pageNumber);

        // Every slot is hidden first, so slots past the end of a short page stay hidden.
        foreach (ViewCharacterIcon itemsView in characterView)
        {
            itemsView.DestroyIcons();
            itemsView.gameObject.SetActive(false);
        }

        for (int i = 0; i < eachPageItems[pageNumber].Count; i++) {
            //プレイヤー所持アイテムならtrueを返す
            bool isGeted = false;

            // Owned check is a linear scan of the player's acquisition IDs.
            for(int k = 0; k < acquisitionItemID.Count; k++)
            {
                if (acquisitionItemID [k] == eachPageItems [pageNumber] [i].ID) {
                    isGeted = true;
                    break;
                }
            }

            characterView [i].gameObject.SetActive (true);

            characterView [i].SetCharacterData (eachPageItems [pageNumber] [i], isGeted);
        }

        ChangePageText (pageNumber, characterList.Count);
    }

    /// <summary>
    /// 前のページへ
    /// </summary>
    public void BackPage()
    {
        // Wraps from the first page to the last, index eachPageItems.Count - 1.
        pageNumber--;

        if (pageNumber < 0)
        {
            pageNumber = eachPageItems.Count -1;
        }

        Player.GetPlayer().SetPage(pageNumber);

        foreach (ViewCharacterIcon itemsView in characterView)
        {
            itemsView.DestroyIcons();
            itemsView.gameObject.SetActive(false);
        }

        for (int i = 0; i < eachPageItems[pageNumber].Count; i++)
        {
            //プレイヤー所持アイテムならtrueを返す
            bool isGeted = false;

            for (int k = 0; k < acquisitionItemID.Count; k++)
            {
                if (acquisitionItemID[k] == eachPageItems[pageNumber][i].ID)
                {
                    isGeted = true;
                    break;
                }
            }

            characterView[i].gameObject.SetActive(true);

            characterView[i].SetCharacterData(eachPageItems[pageNumber][i], isGeted);
        }

        ChangePageText(pageNumber, characterList.Count);
    }

    /// <summary>
    /// ページ数を変更
    /// </summary>
    /// <param name="page"></param>
    /// <param name="maxItems"></param>
    void ChangePageText(int page, int maxItems)
    {
        // The page total is maxItems divided by maxDisplay, rounded up. For 14 items at 6 per
        // page: 14 / 6 = 2, remainder 2, so 3, giving "1/3" on the first page. The result is also
        // kept in maxPage.
        int currentPage;
        currentPage = page + 1;
        maxPage = maxItems / maxDisplay;

        if (maxItems % maxDisplay != 0)
        {
            maxPage += 1;
        }

        //ページ数とアイテムの総容量を変更する
        pageText.text = currentPage.ToString() + "/" + maxPage.ToString();
    }
}
