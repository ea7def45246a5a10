/*
 * Hides itself in Start and on each resume whenever the device is offline. Otherwise createEffects
 * spawns every prefab in addCoinEffects under this object's parent and then hides this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdsCoinEffects : MonoBehaviour {
	public List<GameObject> addCoinEffects;
	public Vector3 setPosition = new Vector3(0.0f,0.0f,0.0f);

	void Start(){
		// ネットワークの接続状態を取得する
		switch(Application.internetReachability){
		case NetworkReachability.NotReachable:
			this.gameObject.SetActive(false);
			break;
		case NetworkReachability.ReachableViaCarrierDataNetwork:
			Debug.Log("キャリアデータネットワーク経由で到達可能");
			break;
		case NetworkReachability.ReachableViaLocalAreaNetwork:
			Debug.Log("Wifiまたはケーブル経由で到達可能");
			break;
		}
	}
	public void createEffects(){
		foreach(GameObject g in addCoinEffects){
			GameObject obj = Instantiate(g);
			obj.transform.SetParent(this.transform.parent);
			// setPosition is a world position, so every effect lands on the same point wherever
			// the parent sits; the parent's local scale is copied to match its size.
			obj.transform.position = setPosition;
			obj.transform.localScale = this.transform.parent.localScale;
		}
		this.gameObject.SetActive(false);
	}

	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus != true) {
			// ネットワークの接続状態を取得する
			switch(Application.internetReachability){
			case NetworkReachability.NotReachable:
				this.gameObject.SetActive(false);
				break;
			case NetworkReachability.ReachableViaCarrierDataNetwork:
				Debug.Log("キャリアデータネットワーク経由で到達可能");
				break;
			case NetworkReachability.ReachableViaLocalAreaNetwork:
				Debug.Log("Wifiまたはケーブル経由で到達可能");
				break;
			}
		}
	}
}
