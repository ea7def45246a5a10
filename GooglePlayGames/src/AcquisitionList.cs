/*
 * Fills this object with one clickable icon for each distinct item ID that the game controller
 * recorded for the run. Pressing an icon opens the shared dialog for that icon's item. isPopDialog
 * lets only one dialog open at a time, and it stays set until SetIsPopDialog(false) is called.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The result screen's list of the items got in the run; an icon opens the item's dialog.
/// </summary>
public class AcquisitionList : MonoBehaviour
{
    public GameObject icon;
    public GameObject dialog;

    private bool isPopDialog;

    void Start()
    {
        GameContoroller gc = GameObject.Find("GameController").GetComponent<GameContoroller>();
        // The HashSet drops repeats, so an item picked up three times shows one icon.
        foreach (int id in new HashSet<int>(gc.GetRunItems()))
        {
            Item item = Item.GetItem(id);
            GameObject obj = Instantiate(icon);
            obj.transform.SetParent(transform, false);
            obj.name = "Icon_" + id;
            obj.GetComponentInChildren<Image>().sprite = Resources.Load<Sprite>(Common.itemIconPath + item.ModelName);
            // obj and item are declared inside the loop body, so each listener keeps its own icon
            // and item.
            obj.GetComponentInChildren<Button>().onClick.AddListener(() => Push(obj, item));
        }
    }

    private void Push(GameObject obj, Item item)
    {
        if (isPopDialog)
        {
            return;
        }
        isPopDialog = true;
        dialog.SetActive(true);
        dialog.GetComponent<Dialog>().SetResultData(obj, item);
    }

    public void SetIsPopDialog(bool ispop)
    {
        isPopDialog = ispop;
    }
}
