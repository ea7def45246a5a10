/*
 * Builds the category menu once at start. For each category that has a name and is not listed in
 * notCollectonCategory, it adds a CategoryButton and grows the content height by one button. The
 * button shows the name, the percentage of that category's items the player owns, and the category
 * ID.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using EvvaRio;

public class CategoryList : MonoBehaviour {
    public RectTransform ButtonBase;
    public Vector2 ButtonSize;
    public List<string> notCollectonCategory;

	// Use this for initialization
	void Start () {
        // Saved data is loaded before the player's acquisition list is read below.
        GameData.GetInstance().Load();

        List<ItemCategory> itemCategory = new List<ItemCategory>();
        
        itemCategory = ItemCategory.GetItemCategoryList();

        RectTransform ContentsTransform = gameObject.GetComponent<RectTransform>();

        // Height starts at zero and grows by ButtonSize.y for each added button, so the content
        // fits every button; width is fixed to ButtonSize.x.
        ContentsTransform.sizeDelta = new Vector2(ButtonSize.x, 0);

        List<Item> items = Item.GetItemList();

        List<Item> itemList = new List<Item>();

        List<int> acquisitionItemID = Player.GetPlayer().GetAcquisitionItem();

        for (int i = 0; i < itemCategory.Count; i++)
        {
            string name = itemCategory[i].Name;

            bool isCollect = true;

            // A category is skipped when its Category string equals any entry in
            // notCollectonCategory; categories with a null Name are skipped too.
            foreach (string notCollecton in notCollectonCategory)
            {
                if (itemCategory[i].Category == notCollecton)
                {
                    isCollect = false;
                }
            }

            if (name != null && isCollect){

                ContentsTransform.sizeDelta += new Vector2(0, ButtonSize.y);
                RectTransform button = Instantiate(ButtonBase);
                button.transform.SetParent(this.transform, false);
                CategoryButton buttonScript = button.gameObject.GetComponent<CategoryButton>();

                foreach (Item item in items)
                {
                    if (item.CategoryID == itemCategory[i].ID)
                    {
                        itemList.Add(item);
                    }
                }

                int acquisition = 0;

                // The inner break stops at the first matching owned ID, so each item of the
                // category adds at most one to acquisition.
                foreach (Item item in itemList)
                {
                    foreach (int itemID in acquisitionItemID)
                    {
                        if (item.ID == itemID)
                        {
                            acquisition++;
                            break;
                        }
                    }
                }

                // Example: 3 owned out of 8 gives 37.5%; a category with no items shows 0%.
                float collectionRate = itemList.Count > 0 ? ((float)acquisition / (float)itemList.Count) * 100f : 0f;

                // One decimal place is kept, so 100/3 shows as "33.3%" and a full category as
                // "100.0%".
                string collection = string.Format("{0:0.0}", collectionRate) + "%";

                buttonScript.SetButton(name, collection);

                buttonScript.SetCategoryID(itemCategory[i].ID);

                transform.position = new Vector2(transform.position.x, transform.position.y - ButtonSize.y);
                // Resetting here keeps one category's items out of the next category's count.
                itemList = new List<Item>();
            }
        }
    }
}
