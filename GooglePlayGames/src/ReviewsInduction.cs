using UnityEngine;
using UnityEngine.UI;
using EvvaRio;

public class ReviewsInduction : MonoBehaviour {
	public GameObject warnig;
	public int initPlayCount = 5;
	public int secondPlayCount = 3;
	public int waitHore = 1;
	public int maxPopCount = 10;
	public string androidUrl = "http://store-link.example/tamausajump/storelink_android/";
	public string iosUrl = "http://store-link.example/tamausajump/storelink_ios/";
	public int addCoin = 300;
	private bool isYes = false;

	// Use this for initialization
	void Start () {
		GameData.GetInstance ().Load ();
		if(!Player.GetPlayer ().GetIsEndReview()){
			// first 
			if(initPlayCount <= Player.GetPlayer().GetPlayCount()
				&& Player.GetPlayer().GetCountLaterPush() == 0){
				Debug.Log ("Initial notification");
			}else if(secondPlayCount <= Player.GetPlayer().GetTemPlayCount()
				&& Player.GetPlayer().GetCountLaterPush() > 0 ){
				if((System.DateTime.UtcNow - Player.GetPlayer().GetLastTimeReview()).TotalHours >= waitHore){
					Debug.Log ("The second and subsequent notification");
					Player.GetPlayer().SetTemPlayCount(0);
				}else{
					this.gameObject.SetActive(false);
				}
			}else{
				this.gameObject.SetActive(false);
			}
		}else{
			this.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Yesボタンを押していつもの機能を実行します。
	/// </summary>
	public void PushYes(){
		string url = string.Empty;
		#if UNITY_ANDROID
		url = androidUrl; 
		#elif UNITY_IOS 
		url = iosUrl;
		#endif

		switch(Application.internetReachability){
		case NetworkReachability.NotReachable:
			if(warnig != null){
				warnig.SetActive(true);
			}
			break;
		case NetworkReachability.ReachableViaCarrierDataNetwork:
		case NetworkReachability.ReachableViaLocalAreaNetwork:
			Player.GetPlayer().SetIsEndReview(true);
			Application.OpenURL(url);
			int nowCoin = Player.GetPlayer().GetCoin();
			Player.GetPlayer().SetCoin(nowCoin + addCoin);
			GameData.GetInstance().Save();
			GameObject.Find("GameController").GetComponentInChildren<GameContoroller>().LoadCoin();
			isYes = true;

			foreach(Transform child in this.gameObject.transform){
				Destroy(child.gameObject);
			}
			break;
		}
	}

	/// <summary>
	/// Noボタンを押していつもの機能を実行します。
	/// </summary>
	public void PushNo(){
		Player.GetPlayer().SetCountLaterPush(Player.GetPlayer().GetCountLaterPush() + 1);
		if(Player.GetPlayer().GetCountLaterPush() >= maxPopCount){
			Player.GetPlayer().SetIsEndReview(true);
		}
		Player.GetPlayer().SetLastTimeReview(System.DateTime.UtcNow);
		GameData.GetInstance().Save();
		this.gameObject.SetActive(false);
	}

	void OnApplicationPause(bool pauseStatus){
		if (pauseStatus != true) {
			if(isYes){
				GameObject.Find("Coin").GetComponentInChildren<CoinNumberController>().BonusEffect();
				this.gameObject.SetActive(false);
			}
		}
	}
}
