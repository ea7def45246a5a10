/*
 * Sets the rarity sprite for the item the player chose to view. Rarity is 1-based, so rarity 2
 * uses raritySprite[1]; a rarity above the sprite count leaves the image unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EvvaRio;

public class ViewRarity : MonoBehaviour {

    public Image rarityImage;
    public List<Sprite> raritySprite;

    // Use this for initialization
    void Start()
    {
        int itemID = Player.GetPlayer().GetViewCharacterID();
        Item item = Item.GetItem(itemID);
        if (rarityImage != null && raritySprite.Count >= item.Rarity)
        {
            rarityImage.sprite = raritySprite[item.Rarity - 1];
        }
    }
}
