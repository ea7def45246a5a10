/*
 * Runs the gacha screen. Start loads the coin total, builds a draw pool in which each item appears
 * Rate times, and hides the dialog layers; it removes the button cover only when a draw is
 * affordable. Push spends price coins, draws, saves, starts the animation and fades the music.
 * Update reveals the prize after appearanceTime, and later clicks open the result dialog and then
 * reload the scene. A new character instead waits for SelectCharacter or NotSelectCharacter, which
 * restore the music volume and leave the scene.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;
using UnityEngine.UI;

public class GachaMain : MonoBehaviour {
    public GameObject frame;
    public GameObject dialog;
    public GameObject blackBack;
    public GameObject menu;
    public GameObject select;
    public GameObject buttonCover;
    public GachaAudio gachaAudio;
    public GachaAnimation gachaAnimation;
    public int price=100;
    public AchievementsManager achieve;
    public AchieveController achieveController;
    public Text moneyText;
    public Text remainingText;
    public Vector3 cameraPos;
    public Vector3 cameraRot;
    public Vector3 iconPos=new Vector3(0, 55, 0);
    public GameObject newText;
    public GameObject newChara;

    public int playerID=1;
    public float fadeOutTime=1;

    int money;
    private bool isCountStart=false;
    private bool isDrew = false;
    private bool isEnd = false;
    private float countTime;

    private List<Gacha> gacha = new List<Gacha>();
    private List<Item> item=new List<Item>();
    private Item itemData;
    /// <summary>
    /// Set when the last draw was not yet owned; while a new character's choice is shown it stays
    /// set, so taps don't reload the scene.
    /// </summary>
    private bool isNew;
    private bool canFadeOut;
    private AudioSource bgm;
    private float volume;

    // Use this for initialization
    void Start () {
        GameData gameData = GameData.GetInstance();
        gameData.Load();
        money = Player.GetPlayer().GetCoin();
        SetText(money);

        gacha=Gacha.GetGacha();
        for (int i = 0; i < gacha.Count; i++)
        {
            // Zero-rate rows are skipped, and the pool size is the sum of the rates: rates 5 and 1
            // give six entries, with a 5-in-6 chance for the first item.
            if (gacha[i].Rate != 0)
            {
                for (int j = 0; j < gacha[i].Rate; j++)
                {
                    item.Add(Item.GetItem(gacha[i].ItemID));
                }
            }
        }

        GameObject camera = GameObject.Find("CameraController");
        camera.transform.position = cameraPos;
        camera.transform.eulerAngles = cameraRot;
        dialog=GameObject.Find("Dialog");
        // The dialog and backdrop are looked up by name, replacing the inspector values, so they
        // must be active at scene start; then they stay hidden until a draw is shown.
        dialog.SetActive(false);
        blackBack = GameObject.Find("Gacha_Blackback");
        blackBack.SetActive(false);
        select.SetActive(false);

        bgm = GameObject.Find("EternalObjects").GetComponentInChildren<AudioSource>();
        // The music volume is the player's setting times the BGM component's own volume, and it is
        // stored so leaving the scene can undo the fade.
        bgm.volume = Player.GetPlayer().GetSoundVolume() * GameObject.Find("EternalObjects").GetComponentInChildren<BGM>().volume;
        volume = bgm.volume;

        if (Player.GetPlayer().GetCoin() >= price)
        {
            buttonCover.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (isCountStart)
        {
            countTime += Time.deltaTime;
        }

        // The reveal fires once appearanceTime has passed since Push, and the timer resets for the
        // next draw.
        if (countTime >= gachaAnimation.appearanceTime&&isCountStart)
        {
            isCountStart=false;
            countTime = 0;
            gachaAnimation.Appearance();
            isDrew = true;
        }
        
        if (canFadeOut&&bgm!=null)
        {
            // A linear fade: a volume of 1 reaches 0 in fadeOutTime seconds, and lower volumes get
            // there sooner.
            bgm.volume -= Time.deltaTime/fadeOutTime;
            if (bgm.volume <= 0)
            {
                bgm.volume = 0;
                canFadeOut = false;
            }
        }


        if (Input.GetMouseButtonDown(0))
        {
            // After the reveal, the first click shows the dialog and marks the end; a later click
            // reloads the scene unless a new character is waiting.
            if (isEnd==true&&isNew==false)
            {
                SceneManager.RequestScene("Gacha", true);
            }
            else if (isDrew == true)
            {
                isDrew = false;
                isEnd = true;
                dialog.SetActive(true);                
                GachaDialog dia = dialog.GetComponent<GachaDialog>();                
                dia.SetGachaData(itemData,iconPos);
                dia.PlayAnimation();
                blackBack.SetActive(true);
                blackBack.GetComponent<Animation>().Play();

                if (isNew==true)
                {
                    if (itemData.CategoryID == playerID)
                    {
                        newText.SetActive(false);
                        newChara.SetActive(true);
                        // Moving the label to the last sibling index draws it over the dialog's
                        // other children.
                        newChara.transform.SetSiblingIndex(dialog.transform.childCount);
                        select.SetActive(true);
                    }
                    else
                    {
                        newText.SetActive(true);
                        newChara.SetActive(false);
                        newText.transform.SetSiblingIndex(dialog.transform.childCount);
                        isNew = false;
                    }
                    //new画像の表示

                }                
                else
                {
                    newText.SetActive(false);
                    newChara.SetActive(false);
                }
            }
        }
    }

    void SetText(int money)
    {
        moneyText.text = money.ToString();
        // Draws left uses integer division, so 250 coins at price 100 shows 2.
        int remaining = money / price;
        remainingText.text = remaining.ToString();
    }

    //抽選
    void Lottery()
    { 
    //ガチャ確率UP用アイテムリストシャッフル
        System.Random shuffleRnd = new System.Random();
        // Fisher–Yates shuffle of the pool, followed by one uniform index into it.
        int last = item.Count;
        while (last > 1)
        {
            last--;
            int pick = shuffleRnd.Next(last + 1);
            Item temp = item[pick];
            item[pick] = item[last];
            item[last] = temp;
        }
    //ガチャ抽選
        System.Random gachaRnd = new System.Random();
        int gachaLottery = gachaRnd.Next(item.Count);

        // These are parallel lists: the owned count for an ID sits at the same index as the ID.
        List<int> acquisitionItem = Player.GetPlayer().GetAcquisitionItem();
        List<int> acquisitionNum = Player.GetPlayer().GetAcquisitionNumber();
        bool isOwned = false;
        // When the item is already owned, only its owned count goes up.
        for (int gi = 0; gi < acquisitionItem.Count; gi++)
        {
            if (acquisitionItem[gi] == item[gachaLottery].ID)
            {
                acquisitionNum[gi]++;
                isOwned = true;
                break;
            }
        }
        itemData = item[gachaLottery];
        gachaAnimation.SetItemData(item[gachaLottery]);        
        if (isOwned==false)
        {
            // A new ID is added to both lists with a count of 1, which keeps them aligned, and it
            // is recorded in the new-items list.
            acquisitionItem.Add(item[gachaLottery].ID);

            List<int> newItem = Player.GetPlayer().GetNewItemsID();
            newItem.Add(item[gachaLottery].ID);
            Player.GetPlayer().SetNewItemsID(newItem);

            acquisitionNum.Add(1);
            isNew = true;
        }
        Player.GetPlayer().SetAcquisitionItem(acquisitionItem);
        Player.GetPlayer().SetAcquisitionNumber(acquisitionNum);
    }

    public void Push()
    {
        //ガチャ回す
        if (money >= price)
        {
            money -= price;
            Player.GetPlayer().SetCoin(money);
            gachaAudio.ChangeFlag();
            Lottery();
            GameData.GetInstance().PlayerDataSave();
            SetText(money);
            gachaAnimation.StartAnimation();
            frame.SetActive(false);
            isCountStart = true;
            menu.SetActive(false);
            canFadeOut = true;
        }
    }

    /// <summary>
    /// SelectCharacter
    /// キャラクターゲット時にそれを使うかを決める UIから呼び出す用
    /// </summary>
    public void SelectCharacter()
    {
        // Restores the volume from before the fade; choosing equips the drawn character and saves
        // before going to the title.
        bgm.volume = volume;
        EvvaRio.Player.GetPlayer().SetCharacterID(itemData.ID);
        GameData.GetInstance().Save();
        SceneManager.RequestScene("Title", true);
    }
    public void NotSelectCharacter()
    {
        bgm.volume = volume;
        SceneManager.RequestScene("Gacha", true);
    }
}
