/*
 * Turns an achievement record into a progress percent by reloading the save, reading the player's
 * stats, and choosing a formula from achieve.Category. The constructor groups every item by
 * category once, and the cached instance keeps those groups for all later calls. Item-combination
 * conditions are parsed on first use and stored in itemConbination, so repeated checks of the same
 * achievement reuse the parsed list. The instance shares no state with callers beyond these two
 * caches.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;    //フレームワークを使うために記述が必要

/// <summary>
/// Computes achievement progress as a 0–100 percent from saved player stats; a single cached
/// instance is obtained through GetAchieveController.
/// </summary>
public class AchieveController
{
    /// <summary>
    /// Members count up from 1 in declaration order (eItemCategory is 2, ePlayCount is 18), and
    /// achieve.Category is matched against these integers, so inserting or reordering a member
    /// shifts every later value.
    /// </summary>
    private enum achieveCategoryNumber
    {
        eItemCondination = 1,   //特定のアイテムを集める
        eItemCategory,  //アイテムの種類を集める
        eAllItems,  //全てのアイテムを集める
        eMileage,   //一回の走行距離を出す
        eTotalMileage,  //全ての走行距離の合計を出す

        eTotalCoin, //これまで集めたコインの合計

        eDieTypeArrow,  //矢に当たって死んだ回数
        eDieTypeSlash,  //斬撃に当たって死んだ回数
        eDieTypeFlame,  //火炎に当たって死んだ回数
        eDieTypeThunder,    //雷撃に当たって死んだ回数
        eDieTypeRiver,  //川に落ちて死んだ回数
        eDieTypeFlowed, //川で流されて死んだ回数
        eDieTypeDeadLine,   //死神に当たって死んだ回数

        eItemCount, //ゲーム中に取ったアイテムの総数
        eItemGetCount,  //アイテムを手に入れた回数
        eOpenChest,     //宝箱を開けた回数（失敗した数を含めた総数）

        eDieTypeWind,   //風に吹き飛ばされて死んだ回数

        ePlayCount,     //プレイ回数

    }
    /// <summary>
    /// Pairs an achievement ID with the item IDs parsed from its Conditions string; itemConbination
    /// holds one of these per item-combination achievement already checked.
    /// </summary>
    struct ItemCondination
    {
        public int id;
        public List<int> items;

        /// <summary>
        /// Despite the name, this is an ordinary method, not a constructor, and must be called on a
        /// new value to fill both fields.
        /// </summary>
        public void ItemConbination(int i, List<int> it)
        {
            id = i;
            items = it;
        }
    }

    /// <summary>
    /// Holds the single instance that GetAchieveController creates on first call.
    /// </summary>
    static AchieveController mySelf;
    /// <summary>
    /// Grows by one entry for each distinct achievement ID parsed and is never cleared for the
    /// instance's lifetime.
    /// </summary>
    List<ItemCondination> itemConbination = new List<ItemCondination>();
    /// <summary>
    /// Lists are indexed by position in the category table, not by category ID. eItemCategory
    /// indexes this list by the parsed ID, so the two must line up.
    /// </summary>
    List<List<Item>> categoryItem = new List<List<Item>>();
    /// <summary>
    /// Holds the item table read in the constructor; the category grouping below is built from it.
    /// </summary>
    List<Item> itemList = new List<Item>();
    /// <summary>
    /// Each category's list keeps the item table's order; an item whose CategoryID matches no
    /// category lands in no list.
    /// </summary>
    public AchieveController()//アイテム取得状況計算してcategoryItem格納
    {
        itemConbination = new List<ItemCondination>();

        itemList = Item.GetItemList();
        List<ItemCategory> itemCategory = ItemCategory.GetItemCategoryList();

        //カテゴリごとにアイテムを分ける
        foreach (ItemCategory category in itemCategory)
        {
            List<Item> it = new List<Item>();
            foreach (Item item in itemList)
            {
                if (item.CategoryID == category.ID)
                {
                    it.Add(item);
                }
            }
            // A category with no items still adds an empty list, so list positions keep matching
            // the category table's order.
            categoryItem.Add(it);
        }
    }

    /// <summary>
    /// The item and category tables are read only when the first call builds the instance; later
    /// calls return it without rereading them.
    /// </summary>
    public static AchieveController GetAchieveController()
    {
        if (mySelf == null)
        {
            mySelf = new AchieveController();
        }

        return mySelf;
    }

    /// <summary>
    /// Reloads saved data on every call, so the figures reflect the latest save.
    /// </summary>
    public float CheckAchieve(Achieve achieve)
    {
        GameData gameData = GameData.GetInstance();
        gameData.Load();

        float rate = 0f;

        // Owned item IDs, shared by the two item-based cases below.
        List<int> itemNumber = Player.GetPlayer().GetAcquisitionItem();
        int num = 0;

        string conditions = string.Empty;
        switch (achieve.Category)
        {
            // Parsed condition lists are cached by achievement ID, so each Conditions string is
            // split only once per instance.
            case (int)achieveCategoryNumber.eItemCondination: //ひもづけがあるから一回conditionsにつっこんで
                // needsParse stays true unless an entry with this achievement's ID is already
                // cached; id then holds that entry's position in itemConbination, not the
                // achievement ID.
                bool needsParse = true;
                int id = 0;
                for (int i = 0; i < itemConbination.Count; i++)
                {
                    if (itemConbination[i].id == achieve.ID)
                    {
                        id = i;
                        needsParse = false;
                        break;
                    }
                }

                List<int> ans = new List<int>();
                if (needsParse)
                {
                    //aconditionsの文字列を計算して、int型のリストに整数値を格納する
                    conditions = achieve.Conditions;
                    // Conditions are underscore-separated item IDs, e.g. "12_15_20" gives [12, 15,
                    // 20]. A string starting with "_" gives idx 0, which neither branch handles,
                    // so the loop never ends.
                    while (conditions != string.Empty)
                    {
                        int idx = conditions.IndexOf("_");
                        if (idx > 0)
                        {
                            ans.Add(int.Parse(conditions.Substring(0, idx)));
                            conditions = conditions.Remove(0, idx + 1);
                        }
                        else if (idx < 0)
                        {
                            ans.Add(int.Parse(conditions));
                            conditions = string.Empty;
                        }
                    }

                    ItemCondination im = new ItemCondination();
                    im.ItemConbination(achieve.ID, ans);
                    itemConbination.Add(im);
                    // The new entry was appended, so its position is the last index.
                    id = itemConbination.Count - 1;
                }

                //計算結果ぶん回して
                int matchnum = 0;
                // Every owned and required pair is compared, so a duplicate ID in either list
                // counts more than once; the final clamp caps any resulting excess at 100.
                foreach (int item in itemNumber)
                {
                    foreach (int ii in itemConbination[id].items)
                    {
                        if (item == ii)
                        {
                            matchnum++;
                        }
                    }
                }

                // The result is the percent of listed items owned: 2 of 3 gives 66.7.
                rate = ((float)matchnum / (float)itemConbination[id].items.Count) * 100;
                break;

            case (int)achieveCategoryNumber.eItemCategory:
                //アイテムの種類を全部集める
                int categoryID = int.Parse(achieve.Conditions);
                num = 0;
                foreach (int item in itemNumber)
                {
                    // Matches owned IDs against this category's items; for a category of 4 items
                    // with 3 owned, the rate below is 75.
                    foreach (Item categoryItemNum in categoryItem[categoryID])
                    {
                        if (item == categoryItemNum.ID)
                        {
                            num++;
                        }
                    }
                }

                rate = ((float)num / (float)categoryItem[categoryID].Count) * 100;
                break;

            // No formula is applied here, so this category always reports 0.
            case (int)achieveCategoryNumber.eAllItems:
                break;
            case (int)achieveCategoryNumber.eMileage:
                // Count-type goals divide a stat by the target in Conditions: 150 m against a
                // target of 300 gives 50.
                rate = (Player.GetPlayer().GetPersonalBest() / float.Parse(achieve.Conditions)) * 100;
                break;
            case (int)achieveCategoryNumber.eTotalMileage:
                // Uses the player's total score as the accumulated distance, divided by the target
                // exactly as in the personal-best case.
                rate = (Player.GetPlayer().GetTotalScore() / float.Parse(achieve.Conditions)) * 100;

                break;

            case (int)achieveCategoryNumber.eTotalCoin:
                rate = (Player.GetPlayer().GetTotalCoin() / float.Parse(achieve.Conditions)) * 100;

                break;

            case (int)achieveCategoryNumber.eDieTypeArrow:
                // Each death-type case divides the stored count by the target: 3 arrow deaths
                // against "10" gives 30.
                rate = (Player.GetPlayer().GetDieTypeArrow() / float.Parse(achieve.Conditions)) * 100;

                break;

            case (int)achieveCategoryNumber.eDieTypeSlash:
                rate = (Player.GetPlayer().GetDieTypeSlash() / float.Parse(achieve.Conditions)) * 100;

                break;

            case (int)achieveCategoryNumber.eDieTypeFlame:
                rate = (Player.GetPlayer().GetDieTypeFlame() / float.Parse(achieve.Conditions)) * 100;

                break;

            case (int)achieveCategoryNumber.eDieTypeThunder:
                rate = (Player.GetPlayer().GetDieTypeThunder() / float.Parse(achieve.Conditions)) * 100;

                break;

            case (int)achieveCategoryNumber.eDieTypeRiver:
                rate = (Player.GetPlayer().GetDieTypeRiver() / float.Parse(achieve.Conditions)) * 100;
                break;

            case (int)achieveCategoryNumber.eDieTypeFlowed:
                rate = (Player.GetPlayer().GetDieTypeFlowed() / float.Parse(achieve.Conditions)) * 100;

                break;

            case (int)achieveCategoryNumber.eDieTypeDeadLine:
                rate = (Player.GetPlayer().GetDieTypeDeadLine() / float.Parse(achieve.Conditions)) * 100;
                break;

            case (int)achieveCategoryNumber.eItemCount:
                // The format is "itemID_count"; this case only logs and leaves rate at 0.
                conditions = achieve.Conditions;
                // With "7_3", the loop sets itemID 7, then itemNum 3; with more than two segments,
                // itemID ends up holding the second-to-last value.
                int itemID = 0;
                int itemNum = 0;
                while (conditions != string.Empty)
                {
                    int idx = conditions.IndexOf("_");
                    if (idx > 0)
                    {
                        itemID = int.Parse(conditions.Substring(0, idx));
                        conditions = conditions.Remove(0, idx + 1);
                    }
                    else if (idx < 0)
                    {
                        itemNum = int.Parse(conditions);
                        conditions = string.Empty;
                    }
                }

                Debug.Log("itemID" + itemID);

                Debug.Log(itemNum);
                // The counts list is index-aligned with the owned-ID list, so l[ii] is how many of
                // itemNumber[ii] the player has.
                List<int> l = Player.GetPlayer().GetAcquisitionNumber();
                for (int ii = 0; ii < itemNumber.Count; ii++)
                {
                    if (itemID == itemNumber[ii])
                    {
                        Debug.Log("itemNum[ii]" + itemNumber[ii]);
                        Debug.Log(l[ii]);
                    }
                }
                break;

            case (int)achieveCategoryNumber.eItemGetCount:
                // Item pickups divided by the target count, as in the other counter cases.
                rate = (Player.GetPlayer().GetItemGetCount() / float.Parse(achieve.Conditions)) * 100;
                break;

            case (int)achieveCategoryNumber.eOpenChest:
                // Chest openings, failures included, divided by the target.
                rate = (Player.GetPlayer().GetOpenChestCount() / float.Parse(achieve.Conditions)) * 100;
                break;

            case (int)achieveCategoryNumber.eDieTypeWind:
                rate = (Player.GetPlayer().GetDieTypeWind() / float.Parse(achieve.Conditions)) * 100;
                break;

            case (int)achieveCategoryNumber.ePlayCount:
                // Play count divided by the target: 5 plays against "20" gives 25.
                rate = (Player.GetPlayer().GetPlayCount() / float.Parse(achieve.Conditions)) * 100;
                break;

            default:
                // An unknown category leaves rate at 0 after logging.
                Debug.Log("An invalid value has been input(無効な値が入力されています)");
                break;
        }

        // Clamped so that going past a target still shows as 100 percent.
        if (rate > 100)
        {
            rate = 100;
        }

        // For non-negative stats the result lies between 0 and 100.
        return rate;
    }
}
