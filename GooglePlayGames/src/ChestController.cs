/*
 * Runs a chest that a key opens. Start builds a shuffled pool from the chest table, weighted by
 * rate, and spawns the closed chest model. SetLength lets the next Update pick the prize from that
 * pool, limited by the given length. The player's first touch spends a key and plays the opening
 * animation; without a key, the touch cancels the player's move. When the animation ends, Update
 * swaps the chest for the prize model, and touching the open chest hands the prize to the game
 * controller and removes the chest.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

public class ChestController : MonoBehaviour {
    public GameObject chest;
    public GameObject effect;
    public GameObject itemEffect;
    public AudioClip openSE;
    public AudioClip hitSE;
    public AnimationClip itemAnima;

    private GameObject contents;
    private Item itemData;
    private bool isOpen=false;
    private KeyViewController key;
    private Animation anima;
    /// <summary>
    /// Weighted pool: each item appears once per point of its chest Rate, so an item with Rate 3 is
    /// drawn three times as often as one with Rate 1.
    /// </summary>
    private List<Item> itemList = new List<Item>();
    private bool isTouch = false;
    private AudioSource audioSource;
    private int length;
    /// <summary>
    /// Set by SetLength and cleared by the next Update once it has picked itemData.
    /// </summary>
    private bool canSetData;

    public string filePath = "Prefab/item/";
    public int keyID = 1001;
    public int playerCategoryID = 1;
    public Vector3 addPosition=new Vector3(0,0.5f,0);

    // Use this for initialization
    void Start ()
    {
        List<Chest> chestTable = Chest.GetChest();
        foreach(Chest cht in chestTable)
        {
            // Rows with a Rate of 0 or less add nothing to the pool.
            for(int i = 0; i < cht.Rate; i++)
            {
                itemList.Add(Item.GetItem(cht.ItemID));
            }
        }
        System.Random rnd = new System.Random();
        int n = itemList.Count;
        // Fisher–Yates shuffle: n walks down from the end, and each slot swaps with a random slot
        // at or before it.
        while (n > 1)
        {
            n--;
            int k = rnd.Next(n + 1);
            Item value = itemList[k];
            itemList[k] = itemList[n];
            itemList[n] = value;
        }

        contents = Instantiate(chest);
        contents.transform.SetParent(transform, false);
        contents.transform.position = transform.position;

        // Finds the spawned model by name under this transform to reach its opening Animation.
        anima = transform.FindChild(contents.transform.name).GetComponent<Animation>();
        audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.volume = Player.GetPlayer().GetSoundVolume();
        audioSource.clip = hitSE;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Runs once, after a key was used and the opening animation has finished; setting isOpen
        // stops it repeating.
        if(isOpen == false && isTouch == true && anima.isPlaying == false)
        {
            Destroy(contents);
            if (itemData.CategoryID == playerCategoryID)
            {
                // Character prizes load from the character model path, turn 180 degrees and drop
                // the height offset, so they sit right at the chest position.
                contents = Instantiate(Resources.Load(Common.characterModelPath + itemData.ModelName)) as GameObject;
                contents.transform.rotation = Quaternion.Euler(0, 180, 0);
                addPosition = new Vector3(0, 0, 0);
            }
            else
            {
                // Other prizes load from the item path, get a spawn effect, and sit addPosition
                // above the chest.
                contents = Instantiate(Resources.Load(Common.itemModelPath + itemData.ModelName)) as GameObject;
                GameObject createEffect = Instantiate(itemEffect);
                createEffect.transform.SetParent(transform);
                createEffect.transform.position = transform.position;

                // The prize's Animation is built at runtime from itemAnima and played at once.
                Animation animation = contents.AddComponent<Animation>();
                animation.AddClip(itemAnima, "anima");
                animation.clip = animation.GetClip("anima");
                animation.Play();
            }
                contents.transform.SetParent(transform, false);
            contents.transform.position = transform.position + addPosition;
            isOpen = true;
        }

        // Picked on the frame after SetLength. Draws are rerolled until the item's Conditions is
        // at most length; if no item qualifies, the first draw stands.
        if (canSetData)
        {
            canSetData = false;
            System.Random rnd = new System.Random();
            int n = rnd.Next(itemList.Count);
            Debug.Log(itemData);
            while (length < itemList[n].Conditions && itemList.Exists(item => item.Conditions <= length))
            {
                n = rnd.Next(itemList.Count);
            }
            itemData = itemList[n];
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            GameContoroller gc = GameObject.Find("GameController").GetComponent<GameContoroller>();
            PlayerController player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

            if (isOpen == true)
            {
                // A touch after opening gives the prize to the game controller, also unlocks it as
                // a character when its category matches, and destroys the chest.
                gc.AddItem(itemData.ID,true);
                if (itemData.CategoryID == playerCategoryID)
                {
                    gc.AddCharacter(itemData.ID);
                }               
                Destroy(gameObject);
            }
            else
            {
                // While closed, the chest stops the player by cancelling the current move.
                player.CancelMove(0.2f);
            }
            // Only the first touch tries to open; later touches during the opening animation only
            // block.
            if (!isTouch)
            {
                if (gc.GetKeyNumber() > 0)
                {
                    gc.UseKey();
                    audioSource.clip = openSE;
                    audioSource.Play();
                    isTouch = true;
                    anima.Play();

                    GameObject animeEffect = Instantiate(effect);
                    animeEffect.transform.SetParent(transform, false);
                    // The opening effect sits half a space above the chest's centre.
                    animeEffect.transform.position = transform.position
                                                    + new Vector3(0, Common.spaceSize / 2, 0);
                }
                else
                {
                    audioSource.clip=hitSE;
                    audioSource.Play();
                    player.NotHaveKey();
                }               
            }
        }
    }
    public GameObject GetItemModel()
    {
        return transform.FindChild(contents.transform.name).gameObject;
    }

    public bool GetIsOpen()
    {
        return isOpen;
    }

    public void SetLength(int len)
    {
        length = len;
        canSetData = true;
    }
}
