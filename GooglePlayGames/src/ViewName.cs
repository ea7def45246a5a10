/*
 * Shows the Name of the item whose ID the player stored for viewing, as set by
 * ViewCharacterIcon.Push.
 */
using UnityEngine;
using UnityEngine.UI;
using EvvaRio;

public class ViewName : MonoBehaviour {
    public Text viewName;

    // Use this for initialization
    void Start () {
        int itemID = Player.GetPlayer().GetViewCharacterID();
        Item item = Item.GetItem(itemID);

        viewName.text = item.Name;
    }
}
