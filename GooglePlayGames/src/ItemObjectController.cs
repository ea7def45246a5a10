using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

/// <summary>
/// An item on the course: picked, like a chest's, among the items whose Conditions the run length
/// has reached (characters come only from chests), shown by its model and collected on touch.
/// </summary>
public class ItemObjectController : MonoBehaviour
{
    public int playerCategoryID = 1;

    private Item itemData;
    private GameObject model;

    public void SetLength(int length)
    {
        List<Item> items = Item.GetItemList().FindAll(i => i.Conditions <= length && i.CategoryID != playerCategoryID);
        if (items.Count == 0)
        {
            Destroy(gameObject);
            return;
        }
        itemData = items[new System.Random().Next(items.Count)];
        model = Instantiate(Resources.Load(Common.itemModelPath + itemData.ModelName)) as GameObject;
        model.transform.SetParent(transform, false);
    }

    public GameObject GetItemModel()
    {
        return model;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && itemData != null)
        {
            GameObject.Find("GameController").GetComponent<GameContoroller>().AddItem(itemData.ID, false);
            Destroy(gameObject);
        }
    }
}
