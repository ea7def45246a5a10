/*
 * Makes a character blink by swapping its skinned mesh texture between the original and a
 * closed-eye texture loaded from Resources. SetCanBlink pauses the cycle, and CloseEyes and
 * OpenEyes force either state.
 */
using UnityEngine;

public class Blink : MonoBehaviour {
	public float intervalTime = 5.0f;
	public float blinkTime = 0.2f;
	public int maxBlinkCount = 2;
	public string blinkTexName = "_blink";

	private Texture defaultTex;
	private Texture blinkTex;
	private SkinnedMeshRenderer skinRenderer;
	private float countTime = 0.0f;
	private int countBlink = 0;
	private bool canBlink = true;

	void Start(){
		skinRenderer = this.gameObject.GetComponentInChildren<SkinnedMeshRenderer> ();
		defaultTex = skinRenderer.material.mainTexture;

		// Instantiated copies carry a (Clone) suffix; stripping it lets the name build the path
		// texPath + name + /tex_ + name + blinkTexName.
		string characterName = this.gameObject.name.Replace ("(Clone)", string.Empty);
		blinkTex = Resources.Load (Common.texPath + characterName + "/tex_" + characterName + blinkTexName) as Texture;
		Debug.Log ("path " + Common.texPath + characterName + "/tex_" + characterName + blinkTexName);
	}

	void Update () {
		if(canBlink){
			countTime += Time.deltaTime;
			if (countTime >= intervalTime && countBlink == 0) {
				System.Random ran = new System.Random ();
				// The count runs from 1 to maxBlinkCount. With a count of 2 the eyes close now,
				// open after blinkTime, then close and open once more, and each opening lowers the
				// count by one.
				countBlink = ran.Next (maxBlinkCount) + 1;
				skinRenderer.material.mainTexture = blinkTex;
				countTime = 0.0f;
			} else if (countTime >= blinkTime && countBlink > 0) {
				if (skinRenderer.material.mainTexture == defaultTex) {
					skinRenderer.material.mainTexture = blinkTex;
				} else {
					skinRenderer.material.mainTexture = defaultTex;
					countBlink--;
				}
				countTime = 0.0f;
			}
		}
	}
		
	public void SetCanBlink(bool canblink){
		canBlink = canblink;
	}

	/// <summary>
	/// 目をつぶった状態にします
	/// </summary>
	public void CloseEyes(){
		skinRenderer.material.mainTexture = blinkTex;
	}

	/// <summary>
	/// 目を開いた状態にします。
	/// </summary>
	public void OpenEyes(){
		skinRenderer.material.mainTexture = defaultTex;
	}
}
