using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using EvvaRio;

/// <summary>
/// Shows the percentage of collectible items the player owns, with one decimal, in this object's
/// Text. Categories whose Category string is listed in notCollectonCategory are dropped from the
/// total. Items of those categories are also removed from the owned list before the ratio is taken.
/// </summary>
public class CollectionRate : MonoBehaviour {
    public List<string>       notCollectonCategory;

	// Use this for initialization
	void Start () {
        List<Item> allItems = Item.GetItemList();
        List<int> acquisition = Player.GetPlayer().GetAcquisitionItem();
        List<ItemCategory> allItemCategory = ItemCategory.GetItemCategoryList();
        List<ItemCategory> itemCategory = ItemCategory.GetItemCategoryList();
        List<ItemCategory> notCollection = new List<ItemCategory>();


        foreach (ItemCategory category in allItemCategory)
        {
            foreach (string nocollect in notCollectonCategory)
            {
                if (category.Category == nocollect)
                {
                    ItemCategory notCollectioncategory = category;

                    itemCategory.Remove(notCollectioncategory);
                    notCollection.Add(notCollectioncategory);
                    break;
                }
            }
        }

        foreach (Item item in allItems)
        {
            foreach (ItemCategory category in notCollection)
            {
                if (item.CategoryID == category.ID)
                {
                    // List.Remove drops the first occurrence of the ID, if present, so excluded
                    // items no longer count as owned.
                    acquisition.Remove(item.ID);
                }
            }
        }

        List<Item> allitemsList = new List<Item>();
        foreach (ItemCategory category in itemCategory)
        {
            foreach (Item item in allItems)
            {
                if (item.CategoryID == category.ID)
                {
                    allitemsList.Add(item);
                }
            }
        }

        Debug.Log("collection items count is : " + allitemsList.Count);

        // For example, 30 owned collectible items out of 120 gives 0.25, shown as "25.0%".
        float rate = (float)acquisition.Count / (float)allitemsList.Count;

        Debug.Log(rate);
        
        gameObject.GetComponent<Text>().text = string.Format("{0:0.0}", rate * 100) + "%";
    }
}
