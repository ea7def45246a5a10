/*
 * Plays a gacha reveal: StartAnimation spawns the effect as a child and plays each listed
 * Animation, and Appearance loads the won item's model into the GachaItem. SetItemData must come
 * before Appearance, which reads the stored item and category.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaAnimation : MonoBehaviour {


	public GameObject gachaEffect;

	public GachaItem item;

	Item itemData;

	ItemCategory categoryNum;

	//this is used to decide model class path
	public string charaCategory = "player";

	public float appearanceTime = 1.5f;

	public float waitTime = 1.0f;

	public List<Animation> animationList = new List<Animation>();

	public void StartAnimation () {

		//アニメーション再生
		GameObject newEffect = Instantiate (gachaEffect);

		newEffect.transform.SetParent (transform, false);
		newEffect.transform.position = transform.position;

		foreach (Animation item in animationList) {
			item.Play ();
		}
	}

	public void SetItemData (Item item) {
		Debug.Log ("item id  " + item.ID);
		itemData = item;
		categoryNum = ItemCategory.GetItemCategory (itemData.CategoryID);
	} 

	//load model
	public void Appearance () {		

		string path;

		// Items whose category equals charaCategory load from the character model path and pass
		// true to SetObject; all others use the item path.
		if (charaCategory == categoryNum.Category) {
			path = Common.characterModelPath + itemData.ModelName;
			
			GameObject load = Resources.Load (path) as GameObject;

			item.SetObject (load, true);

		} else {
			path = Common.itemModelPath + itemData.ModelName;

			GameObject load = Resources.Load (path) as GameObject;

			item.SetObject (load, false);
		}
	}
}
