/*
 * Shows the Detail text of the item whose ID the player stored for viewing, as set by
 * ViewCharacterIcon.Push.
 */
using UnityEngine;
using UnityEngine.UI;
using EvvaRio;

public class ViewText : MonoBehaviour {
    public Text viewText;

    // Use this for initialization
    void Start () {
        int itemID = Player.GetPlayer().GetViewCharacterID();
        Item item = Item.GetItem(itemID);

        viewText.text = item.Detail;
    }
}
