/*
 * Runs the collection detail screen for the category stored on the player. It writes the category
 * name to the signboard, splits that category's items into pages of maxDisplay, and fills one
 * ItemsView per first-page slot with ownership and count. Next and Back either turn the page or,
 * while an item dialog is open, close it and open the dialog for the next or previous owned item.
 * The page turns whenever the index crosses a page boundary. ItemsView and Dialog report the open
 * state through SetIsPopDialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using EvvaRio;

public class CollectionMain : MonoBehaviour {
    public GameObject           iconBase;
    public GameObject              signboard;
    public GameObject              dialog;
    public string                  categoryNameBase    = "Collection_Name_";
    public Text                    pageText;
    public int                     maxDisplay         = 9;
    public float                   JudgmentCriteria   = 10f;
    private List<Item>             allItem;
    private List<Item>             categoryItem;
    private List<List<Item>>       eachPageItems      = new List<List<Item>>();
    private List<ItemsView>        itemsView          = new List<ItemsView>();
    /// <summary>
    /// Parallel lists from the player: itemsNumber[j] is the count held for itemsID[j], so they are
    /// read by the same index.
    /// </summary>
    private List<int>              itemsID            = new List<int>();
    private List<int>              itemsNumber        = new List<int>();
    private int                    categoryID;
    /// <summary>
    /// True while an item dialog is shown; ItemsView.Push sets it, Dialog.DeleteDialog clears it,
    /// and Next and Back use it to choose item or page stepping.
    /// </summary>
    private bool                   isPopDialog;
    private int                    pageNumber;
    private Dialog                 dialogController;

    // Use this for initialization
    void Start () {
        pageNumber = 0;
        allItem = new List<Item>();
        categoryItem = new List<Item>();

        allItem = Item.GetItemList();

        // This is the category CategoryButton.Push stored before requesting this scene.
        categoryID = Player.GetPlayer().GetCategoryID();
        ItemCategory itemCategory = ItemCategory.GetItemCategory(categoryID);
        Signboard signboardScript = signboard.GetComponent<Signboard>();
        signboardScript.SetCategory(itemCategory.Name);

        foreach(Item item in allItem)
        {
            if (item.CategoryID == categoryID)
            {
                categoryItem.Add(item);
            }
        }

        int counter = 0;
        int allitem = 0;
        List<Item>pageitem = new List<Item>();

        foreach (Item item in categoryItem) {
            allitem++;
            counter++;
            pageitem.Add (item);
            // Same split as the character screen: with maxDisplay 9, 20 items give pages of 9, 9
            // and 2.
            if (counter == maxDisplay || allitem == categoryItem.Count) {
                eachPageItems.Add (pageitem);
                pageitem = new List<Item>();
                counter = 0;
            }
        }

        itemsID = Player.GetPlayer().GetAcquisitionItem();
        itemsNumber = Player.GetPlayer().GetAcquisitionNumber();

        // Each first-page slot gets this controller and looks up the object named Dialog so its
        // Push can open it.
        for (int i = 0; i < eachPageItems[0].Count; i++)
        {
            GameObject icon = Instantiate(iconBase);
            icon.transform.SetParent(this.transform, false);

            bool isGeted = false;
            int amount = 0;

            // Amount stays 0 for unowned items, and ItemsView shows no count text for 0.
            for (int j = 0; j < itemsID.Count; j++)
            {
                if (itemsID[j] == categoryItem[i].ID)
                {
                    isGeted = true;
                    amount = itemsNumber[j];
                    break;
                }
            }
            itemsView.Add(icon.GetComponent<ItemsView>());
            itemsView[i].SetItem(eachPageItems[0][i], isGeted, amount);
            itemsView[i].SetCollectionMain(this);
            itemsView[i].FindDialog();
        }
        ChangePageText(pageNumber, categoryItem.Count);

        // The dialog is hidden only after the slots have run FindDialog, because GameObject.Find
        // returns active objects only.
        dialogController = dialog.GetComponent<Dialog>();
        dialog.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 次のページへ
    /// </summary>
    public void NextPage()
    {
        pageNumber++;

        if (pageNumber >= eachPageItems.Count)
        {
            pageNumber = 0;
        }

        foreach (ItemsView view in itemsView)
        {
            view.DestroyIcons();
            view.gameObject.SetActive(false);
        }

        for (int i = 0; i < eachPageItems[pageNumber].Count; i++) {
            //プレイヤー所持アイテムならtrueを返す
            bool isGeted = false;
            int amount = 0;

            for(int k = 0; k < itemsID.Count; k++)
            {
                if (itemsID [k] == eachPageItems [pageNumber] [i].ID) {
                    isGeted = true;
                    amount = itemsNumber [k];
                    break;
                }
            }

            itemsView [i].gameObject.SetActive (true);

            itemsView [i].SetItem (eachPageItems [pageNumber] [i], isGeted, amount);
        }

        ChangePageText (pageNumber, categoryItem.Count);
    }

    /// <summary>
    /// 前のページへ
    /// </summary>
    public void BackPage()
    {
        pageNumber--;

        if (pageNumber < 0)
        {
            pageNumber = eachPageItems.Count -1;
        }

        foreach (ItemsView view in itemsView)
        {
            view.DestroyIcons();
            view.gameObject.SetActive(false);
        }

        for (int i = 0; i < eachPageItems[pageNumber].Count; i++)
        {
            //プレイヤー所持アイテムならtrueを返す
            bool isGeted = false;
            int amount = 0;

            for (int k = 0; k < itemsID.Count; k++)
            {
                if (itemsID[k] == eachPageItems[pageNumber][i].ID)
                {
                    isGeted = true;
                    amount = itemsNumber[k];
                    break;
                }
            }
            
            itemsView[i].gameObject.SetActive(true);

            itemsView[i].SetItem(eachPageItems[pageNumber][i], isGeted, amount);
        }

        ChangePageText(pageNumber, categoryItem.Count);
    }

    public void NextItem()
    {
        // Steps forward from the open dialog's item through categoryItem until an owned item is
        // found, then opens it through its slot's Push. Reaching index 0 or a multiple of
        // maxDisplay calls NextPage, so the shown page holds index i and slot i % maxDisplay is
        // its view. For example, with maxDisplay 9, from index 8 i becomes 9, 9 % 9 is 0, so page
        // 2 is shown and slot 0 is tried.
        bool push = false;
        Item data = dialogController.GetItemData();
        int i = categoryItem.IndexOf(data);
        bool isHaveItem = false;

        // Closing first clears isPopDialog, which ItemsView.Push checks before opening the dialog
        // again.
        dialogController.DeleteDialog();

        while (!push)
        {
            i++;

            if (i == categoryItem.Count)
            {
                i = 0;
                NextPage();
            }
            else if (i % maxDisplay == 0)
            {
                NextPage();
            }
            
            for(int j = 0; j < itemsID.Count; j++)
            {
                if (categoryItem[i].ID == itemsID[j])
                {
                    isHaveItem = true;
                    break;
                }
            }

            if (isHaveItem)
            {
                itemsView[i % maxDisplay].Push();
                push = true;
            }
        }
    }

    public void BackItem()
    {
        // Mirror of NextItem going backwards. In C#, -1 % maxDisplay is -1, so at index -1 the
        // first test fails and the second wraps to the last item while BackPage wraps to the last
        // page. Stepping from 9 to 8 gives 8 % 9 == 8 and turns back one page.
        bool push = false;
        Item data = dialogController.GetItemData();
        int i = categoryItem.IndexOf(data);
        bool isHaveItem = false;

        dialogController.DeleteDialog();

        while (!push)
        {
            i--;

            if (i % maxDisplay == maxDisplay - 1)
            {
                BackPage();
            }
            else if (i == -1)
            {
                i = categoryItem.Count - 1;
                BackPage();
            }
            
            for(int j = 0; j < itemsID.Count; j++)
            {
                if (categoryItem[i].ID == itemsID[j])
                {
                    isHaveItem = true;
                    break;
                }
            }

            if (isHaveItem)
            {
                itemsView[i % maxDisplay].Push();
                push = true;
            }
        }
    }

    /// <summary>
    /// ページ数を変更
    /// </summary>
    /// <param name="page"></param>
    /// <param name="maxItems"></param>
    void ChangePageText(int page, int maxItems)
    {
        // Same rounded-up page total: 20 items at 9 per page gives 2 remainder 2, so 3 pages.
        int currentPage;
        currentPage = page + 1;
        int maxPage = maxItems / maxDisplay;

        if (maxItems % maxDisplay != 0)
        {
            maxPage += 1;
        }

        //ページ数とアイテムの総容量を変更する
        pageText.text = currentPage.ToString() + "/" + maxPage.ToString();
    }

    /// <summary>
    /// 左右移動、次へボタンに対応させる
    /// </summary>
    public void Next()
    {
        // While a dialog is open the arrow buttons move between owned items instead of pages.
        if (isPopDialog)
        {
            NextItem();
        }
        else
        {
            NextPage();
        }
    }

    public void Back()
    {
        if (isPopDialog)
        {
            BackItem();
        }
        else
        {
            BackPage();
        }
    }

    public void SetIsPopDialog(bool ispop)
    {
        isPopDialog = ispop;
    }

    public bool GetIsPopDialog()
    {
        return isPopDialog;
    }

    public void DeleteDialog()
    {
        // Dialog.DeleteDialog also clears isPopDialog on this object through frame.
        dialog.GetComponent<Dialog>().DeleteDialog();
    }
}
