/*
 * Handles one slot on the character select page. SetCharacterData shows the icon, name and rarity
 * when owned, and a Question sprite with no name or rarity when not. It adds a new badge if the ID
 * is on the player's new list and shows select text only for the player's current character. Push,
 * for an owned character, stores its ID as the one to view and requests the CharacterView scene.
 * It then removes the ID from the new list and saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EvvaRio;

public class ViewCharacterIcon : MonoBehaviour {
    public GameObject selectText;
    public GameObject     nameplate;
    public Vector3 nameplatePos = new Vector3(0f, -75f, 0f);
    public GameObject icon;
    public Sprite  Question;
    public GameObject                 newIcon;
    public Image   rarityImage;
    public List<Sprite>   raritySprite;
    private Item         data;
    private bool         isGet = false;
    private List<int> newItem = new List<int> ();

    public void SetCharacterData(Item character, bool isGeted)
    {
        newItem = Player.GetPlayer().GetNewItemsID();

        bool isNew = false;
        foreach (int itemID in newItem)
        {
            if (itemID == character.ID)
            {
                isNew = true;
                break;
            }
        }

        newIcon.SetActive(isNew);
        data = character;
        isGet = isGeted;

        icon.SetActive(true);
        nameplate.SetActive(true);
        rarityImage.gameObject.SetActive(true);

        // The loaded sprite is replaced by Question below when the character is not owned.
        icon.GetComponent<Image>().sprite = Resources.Load<Sprite>(Common.characterIconPath + data.ModelName);

        nameplate.GetComponentInChildren<Text>().text = character.Name;
        Debug.Log("Name " + character.Name);
        icon.transform.SetParent(this.transform,false);
        nameplate.transform.SetParent(this.transform,false);
        nameplate.transform.localPosition = nameplatePos;
        nameplate.SetActive(isGeted);
        selectText.SetActive(true);
        // Rarity is 1-based: rarity 2 uses raritySprite[1]; a rarity above the sprite count keeps
        // the previous sprite.
        if (rarityImage != null && raritySprite.Count >= data.Rarity)
        {
            rarityImage.sprite = raritySprite[data.Rarity - 1];
        }
        if (!isGeted)
        {
            icon.GetComponent<Image>().sprite = Question;
            rarityImage.gameObject.SetActive(false);
        }
        // selectText stays on only for the character ID the player currently has set.
        if (Player.GetPlayer().GetCharacterID() != data.ID)
        {
            selectText.SetActive(false);
        }
    }

    public void DestroyIcons()
    {
        if (icon != null)
        {
            icon.SetActive(false);
            nameplate.SetActive(false);
        }
        isGet = false;
    }

    public void Push()
    {
        if (isGet)
        {
            Player.GetPlayer().SetViewCharacterID(data.ID);
            SceneManager.RequestScene("CharacterView", true);
            // newItem is the list read in SetCharacterData; the save keeps the badge off on later
            // visits.
            newItem.Remove(data.ID);
            Player.GetPlayer().SetNewItemsID(newItem);
            GameData.GetInstance().Save();
        }
    }
}
