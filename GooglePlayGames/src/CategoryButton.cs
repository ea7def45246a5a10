/*
 * Handles one button in the category list. CategoryList fills in its labels and category ID.
 * Pressing it records that category on the player and requests the CollectionDetails scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using EvvaRio;

public class CategoryButton : MonoBehaviour {
    public Text   nameText;
    public Text   percentageText;
    public GameObject newIcon;
    private int categoryID;
    private List<int> newItem = new List<int>();

    public void SetButton(string name, string percentage)
    {
        nameText.text = name;
        percentageText.text = percentage;
    }

    public void SetCategoryID(int id)
    {
        categoryID = id;

        // The new icon shows if at least one item on the player's new-item list belongs to this
        // category; an empty list hides it.
        newItem = Player.GetPlayer().GetNewItemsID();

        bool isNew = false;
        foreach (int itemID in newItem)
        {
            if (Item.GetItem(itemID).CategoryID == categoryID)
            {
                isNew = true;
                break;
            }
        }
        newIcon.SetActive(isNew);
    }

    public void Push()
    {
        Debug.Log(Player.GetPlayer().GetCategoryID());

        Player.GetPlayer().SetCategoryID(categoryID);
        SceneManager.RequestScene("CollectionDetails", true);
    }
}
