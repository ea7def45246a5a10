/*
 * Handles one slot in the collection grid. SetItem fills it with a new badge, rarity sprite, icon
 * loaded from Resources and owned count. An unowned item gets a black icon and no rarity. Push,
 * for an owned item while no dialog is open, marks the dialog open on CollectionMain and has
 * Dialog.SetData copy this slot into the popup. It then removes the item from the player's new
 * list and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using EvvaRio;

public class ItemsView : MonoBehaviour {
    public Text                text;
    public GameObject          rarity;
    public Vector3 nameplatePos = new Vector3(0f, -75f, 0f);
    public Vector3 rarityPos = new Vector3(-120f, 73f, 0f);
    public GameObject          nameplate;
    public GameObject          icon;
    public GameObject          newIcon;
    public Image               rarityImage;
    public List<Sprite> raritySprite;
    private GameObject         dialog;
    private CollectionMain     main;
    private bool               isGeted;
    private Item               itemData;
    private List<int> newItem = new List<int>();


    // Use this for initialization
    void Start () {
        
    }

    /// <summary>
    /// アイテムのデータを取得する
    /// </summary>
    /// <param name="item"></param>
    /// <param name="isGeted"></param>
    /// <param name="number"></param>
    public void SetItem(Item item, bool isGeted, int number)
    {
        itemData = item;
        nameplate.SetActive(true);
        icon.SetActive(true);
        rarityImage.gameObject.SetActive(true);

        bool isNew = false;
        newItem = Player.GetPlayer().GetNewItemsID();
        foreach (int id in newItem)
        {
            if (id == itemData.ID)
            {
                isNew = true;
                break;
            }
        }
        newIcon.SetActive(isNew);

        Image iconImage = icon.GetComponent<Image>();
        // Cleared first so that a failed load below leaves null, which then hides the icon.
        iconImage.sprite = null;
        // Rarity is 1-based: rarity 3 uses raritySprite[2]. A rarity above the sprite count keeps
        // the previous sprite.
        if (rarityImage != null && raritySprite.Count >= itemData.Rarity)
        {
            rarityImage.sprite = raritySprite[itemData.Rarity - 1];
        }

        iconImage.color = new Color(255f, 255f, 255f, 255f);

        // Category ID 1 loads from the character icon folder; every other category uses the item
        // folder.
        if (item.CategoryID == 1)
        {
            iconImage.sprite = Resources.Load<Sprite>(Common.characterIconPath + item.ModelName);
        }
        else
        {
            iconImage.sprite = Resources.Load<Sprite>(Common.itemIconPath + item.ModelName);
        }

        nameplate.GetComponentInChildren<Text>().text = item.Name;
        icon.transform.SetParent(this.transform,false);
        nameplate.transform.SetParent(this.transform, false);
        nameplate.transform.localPosition = nameplatePos;
        this.isGeted = isGeted;

        // A count of 0, as passed for unowned items, shows nothing; 3 shows "×3".
        if (number != 0)
        {
            text.text = "×" + number.ToString();
        }
        else
        {
            text.text = string.Empty;
        }

        if (!isGeted)
        {
            iconImage.color = Color.black;
            rarityImage.gameObject.SetActive(false);
        }
        if (iconImage.sprite == null)
        {
            icon.SetActive(false);
        }
        // The nameplate stays hidden in the grid; Push shows it only while the slot is copied into
        // the dialog.
        nameplate.SetActive(false);
        // Higher sibling indexes draw later, so the count, rarity and new badge stay on top of the
        // other children.
        text.gameObject.transform.SetSiblingIndex(8);
        rarityImage.gameObject.transform.SetSiblingIndex(9);
        newIcon.transform.SetSiblingIndex(10);
    }

    public void DestroyIcons()
    {
        if (icon != null)
        {
            icon.SetActive(false);
            nameplate.SetActive(false);
            text.text = string.Empty;
        }
        isGeted = false;
    }

    public void FindDialog()
    {
        // GameObject.Find only finds active objects, so this runs before CollectionMain hides the
        // dialog.
        dialog = GameObject.Find("Dialog");
    }

    public void SetCollectionMain(CollectionMain main)
    {
        this.main = main;
    }

    public void Push()
    {
        if (isGeted && !main.GetIsPopDialog())
        {
            main.SetIsPopDialog(true);
            dialog.SetActive(true);
            // Nameplate on, Back_Board and new badge off, and rarity moved to rarityPos only while
            // SetData copies this slot. Afterwards the slot is restored, including the rarity
            // position saved in temp.
            nameplate.SetActive(true);
            newIcon.SetActive(false);
            transform.FindChild("Back_Board").gameObject.SetActive(false);
            Vector3 temp = rarity.transform.localPosition;
            rarity.transform.localPosition = rarityPos;
            dialog.GetComponent<Dialog>().SetData(this.gameObject, this.itemData);
            nameplate.SetActive(false);
            transform.FindChild("Back_Board").gameObject.SetActive(true);
            // newItem is the list read in SetItem; writing it back and saving keeps this item's
            // new badge off from now on.
            newItem.Remove(itemData.ID);
            Player.GetPlayer().SetNewItemsID(newItem);
            rarity.transform.localPosition = temp;
            GameData.GetInstance().Save();
        }
    }
}
