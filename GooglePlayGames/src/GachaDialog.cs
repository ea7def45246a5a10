/*
 * Fills a reveal dialog with an item's icon, name, description and rarity sprite, plays its
 * animation and sound, and spawns the gacha effect once that animation has finished. SetGachaData
 * arms the effect. PlayAnimation should start before the next Update, because the effect spawns on
 * the first frame the animation is not playing.
 */
using UnityEngine;
using UnityEngine.UI;
using EvvaRio;
using System.Collections.Generic;

public class GachaDialog : MonoBehaviour {

	//dialog icon object
	public GameObject DialogIconObject;

	public GameObject gachaEffect;

	public GameObject nameText;

	public Text text;

	//icon
	public Image icon;

	public Image rarityImage;

	public List<Sprite> raritySprite;

	//dialog icon slctipt
	private DialogIcon dialogIcon;

	//animation compornent
	private Animation anima;

	//ガチャ表示用のダイアログか
	private bool isGachaDialog;

	//name text pos set
	public Vector3 nameplatePos = new Vector3(0.0f, -75.0f, 0.0f);

	public AudioSource volume;


	// Use this for initialization
	void Start () {
		
		anima = GetComponent<Animation> ();

		if (volume != null) {
			volume.volume = EvvaRio.Player.GetPlayer ().GetSoundVolume ();
		}

	}

	// Update is called once per frame
	void Update () {

		if (!anima.isPlaying && isGachaDialog) {

			GameObject newEffect = Instantiate (gachaEffect);

			newEffect.transform.SetParent (transform, false);
			newEffect.transform.position = transform.position;
	
			isGachaDialog = false;
		}

	}

	public void SetGachaData(Item item, Vector3 pos) {

		//get icon path
		string iconPath = "";
		ItemCategory category = ItemCategory.GetItemCategory (item.CategoryID);
		// Player characters take their icon from the character icon path; everything else uses the
		// item icon path.
		if (category.Category == Common.playerCharacterCategoryName) {
			iconPath = Common.characterIconPath + item.ModelName;
		} else {
			iconPath = Common.itemIconPath + item.ModelName;
		}
		Debug.Log ("icon path " + iconPath);
		//カットインの画像を変更する


		//initialized			
		icon.sprite = Resources.Load<Sprite> (iconPath);
		nameText.GetComponentInChildren<Text>().text = item.Name;

		//set parent
		icon.transform.SetParent (transform, false);
		nameText.transform.SetParent (transform, false);

		icon.transform.localPosition = pos;
		// The name plate sits at nameplatePos from the icon; with the default, pos (100,0,0) puts
		// it at (100,-75,0).
		nameText.transform.localPosition = nameplatePos + pos;

		//text setting
		text.text = item.Detail;

		//dialog adaptation
		isGachaDialog = true;

		if (rarityImage != null) {
			// Rarity is 1-based: Rarity 3 needs at least three sprites and uses index 2; otherwise
			// the sprite stays as it was.
			if (raritySprite.Count >= item.Rarity) {
				rarityImage.sprite = raritySprite [item.Rarity - 1];
			}
			// Moves the rarity image to sibling index 9, which sets its drawing order among the
			// dialog's UI children.
			rarityImage.gameObject.transform.SetSiblingIndex (9);
		}
	}

	public void PlayAnimation() {
		AudioSource audioSource = GetComponent<AudioSource> ();
		audioSource.volume = EvvaRio.Player.GetPlayer ().GetSoundVolume ();
		audioSource.Play ();
		anima.Play ();
	}
}
