/*
 * Controls the item detail popup. SetData and SetResultData copy a clicked icon into the dialog,
 * disable that icon's button and show the item's Detail text. SetGachaData instead places a
 * nameplate and sets up a one-time effect. DeleteDialog and DeleteResultDialog re-enable the
 * icon's button and clear the open flag on the CollectionMain or AcquisitionList found on frame.
 * GetItemData tells CollectionMain which item to step from.
 */
using UnityEngine;
using UnityEngine.UI;
using EvvaRio;

public class Dialog : MonoBehaviour {
    public GameObject DialogIconObject;
    public GameObject frame;
    public GameObject gachaEffect;
    public GameObject nameText;
    public Vector3 nameplatePos = new Vector3(0f, -75f, 0f);
    public Text       text;
    public float      scale = 1.4f;
    private DialogIcon dialogIcon;
    private Animation  anima;
    /// <summary>
    /// Set by SetGachaData; Update spawns gachaEffect once after the animation stops, then clears
    /// it.
    /// </summary>
    private bool       isGachaDialog = false;
    private GameObject itemIcon;
    private Item   itemData;


    // Use this for initialization
    void Start () {
        anima = GetComponent<Animation>();
    }
	
	// Update is called once per frame
	void Update () {
        // The effect waits until the Animation is no longer playing, so it appears after the clip
        // started by PlayAnimation ends.
        if (!anima.isPlaying && isGachaDialog)
        {
            GameObject effect = Instantiate(gachaEffect);
            effect.transform.SetParent(this.transform, false);
            effect.transform.position = this.transform.position;
            isGachaDialog = false;
        }
	}

    public void SetData(GameObject icon, Item item)
    {
        itemData = item;
        dialogIcon = DialogIconObject.GetComponent<DialogIcon>();
        itemIcon = icon;
        // The source icon's button stays disabled while the dialog is open; the Delete methods
        // re-enable it through the itemIcon stored here.
        itemIcon.GetComponentInChildren<Button>().enabled = false;
        dialogIcon.SetIcon(icon);
        text.text = item.Detail;
    }

    public void SetResultData(GameObject icon, Item item)
    {
        itemData = item;
        dialogIcon = DialogIconObject.GetComponent<DialogIcon>();
        itemIcon = icon;
        itemIcon.GetComponentInChildren<Button>().enabled = false;
        // Same as SetData, except the copy's child named Icon is scaled by scale.
        dialogIcon.SetIcon(icon, scale);
        text.text = item.Detail;
    }

    public void SetGachaData(Item item,Vector3 pos)
    {
        ItemCategory itemCategory = ItemCategory.GetItemCategory(item.CategoryID);
        string path;
        if (itemCategory.Category == Common.playerCharacterCategoryName)
        {
            path = Common.characterIconPath + item.ModelName;
        }
        else
        {
            path = Common.itemIconPath + item.ModelName;
        }
        Debug.Log("aiueo " + path);
        nameText.GetComponentInChildren<Text>().text = item.Name;
        nameText.transform.SetParent(this.transform, false);
        nameText.transform.localPosition = nameplatePos + pos;
        text.text = item.Detail;
        isGachaDialog = true;
    }

    public void DeleteDialog()
    {
        // dialogIcon and itemIcon are set only in SetData or SetResultData, so one of them must
        // run before this. frame must carry a CollectionMain here and an AcquisitionList for
        // DeleteResultDialog.
        dialogIcon.DeleteChildren();
        gameObject.SetActive(false);
        frame.GetComponent<CollectionMain>().SetIsPopDialog(false);
        itemIcon.GetComponentInChildren<Button>().enabled = true;
    }

    public void DeleteResultDialog()
    {
        dialogIcon.DeleteChildren();
        gameObject.SetActive(false);
        frame.GetComponent<AcquisitionList>().SetIsPopDialog(false);
        itemIcon.GetComponentInChildren<Button>().enabled = true;
    }
    public void PlayAnimation()
    {
        AudioSource audio = GetComponent<AudioSource>();
        // The stored player volume is 0 when sound is off, as BGM sets it.
        audio.volume = Player.GetPlayer().GetSoundVolume();
        audio.Play();
        anima.Play();
    }

    public Item GetItemData()
    {
        return itemData;
    }
}
