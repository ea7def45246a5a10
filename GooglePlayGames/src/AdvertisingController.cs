using UnityEngine;
using UnityEngine.Advertisements;
using EvvaRio;

public class AdvertisingController : MonoBehaviour {
	public bool isTestMode = true;
	public string iosID = "YOUR_IOS_GAME_ID";
	public string androidID = "YOUR_ANDROID_GAME_ID";
	public static AdvertisingController myself;
	public int addCoin = 100;
	public int intervalMinuteUnityAds = 3;
	public int intervalMinuteUnityImobile = 2;
	public string coinNumberName = "Coin";
	public float effectIntreval = 0.5f;
	public GameObject Warning;
	public GameObject unityAdsButton;

	private string gameID = string.Empty;
	private bool isTimeCount = false;
	private float timeCount = 0.0f;

	// Use this for initialization
	void Start () {
		// Sets the shared instance; GetInstance relies on this being set from the scene.
		myself = this;
		if(unityAdsButton != null){
			unityAdsButton.SetActive(false);
		}
		if (Advertisement.isSupported) {
			Advertisement.allowPrecache = true;
			gameID = androidID;
			Debug.Log("gameID : " + gameID);
			if(!Advertisement.isInitialized){
				Advertisement.Initialize(gameID, isTestMode);
				Debug.Log("Unity Ads Init.");
			}
		} else {
			Debug.LogError("Platform not supported");
		}
		// A default DateTime means no time was ever stored, so the current time becomes the
		// baseline.
		if (Player.GetPlayer ().GetLastTimeImobile () == default(System.DateTime)) {
			Player.GetPlayer ().SetLastTimeImobile (System.DateTime.Now);
		}
		// Resets the ad cooldown baseline once, then clears the flag so later starts keep the
		// stored time; the baseline is saved so later loads of the save keep it.
		if (Player.GetPlayer ().GetIsGetLastTime ()) {
			Player.GetPlayer ().SetLastTimeUnityAds (System.DateTime.Now);
			Player.GetPlayer ().SetIsGetLastTime (false);
			GameData.GetInstance ().Save ();
		}
		if (Warning != null) {
			Warning.SetActive (false);
		}
		CheckUnityAdsTime();
	}
		
	// Update is called once per frame
	void Update () {
		// Waits effectInterval seconds after a reward before playing the coin bonus effect and
		// hiding the ad button.
		if(isTimeCount){
			timeCount += Time.deltaTime;
			if(timeCount >= effectIntreval){
				GameObject.Find(coinNumberName).GetComponentInChildren<CoinNumberController>().BonusEffect();
				timeCount = 0.0f;
				isTimeCount = false;
				unityAdsButton.SetActive(false);
			}
		}
	}

	public static AdvertisingController GetInstance(){
		if (myself == null) {
			myself = new AdvertisingController ();
		}
		return myself;
	}

	/// <summary>
	/// Unity広告の時間が経過しているかの確認
	/// </summary>
	public void CheckUnityAdsTime(){
		// The ad button appears only after the interval has passed and never on the first play; if
		// Ads is not yet initialised, it retries initialisation instead.
		if (IsTimeElapsed (Player.GetPlayer ().GetLastTimeUnityAds (), 
			System.DateTime.Now, intervalMinuteUnityAds) &&
			!Player.GetPlayer ().GetIsFirstPlay ()) {
			if (Advertisement.isInitialized) {
				unityAdsButton.SetActive (true);
				// Found under the button, since GameObject.Find misses the icon once it is hidden.
				unityAdsButton.transform.Find ("FirstIcon").gameObject.SetActive(Player.GetPlayer ().GetIsFirstUnityAds ());
			}else{
				Advertisement.Initialize(gameID, isTestMode);
			}
		}
	}

	/// <summary>
	/// Unity広告の広告表示　連打対策のためのウォーニング表示もできます。
	/// </summary>
	public void Push(){

		bool isNetworkReachable = true;
		switch(Application.internetReachability){
		case NetworkReachability.NotReachable:
			isNetworkReachable = false;
			break;
		case NetworkReachability.ReachableViaCarrierDataNetwork:
			Debug.Log("キャリアデータネットワーク経由で到達可能");
			break;
		case NetworkReachability.ReachableViaLocalAreaNetwork:
			Debug.Log("Wifiまたはケーブル経由で到達可能");
			break;
		}

		if(!Advertisement.isInitialized){
			Advertisement.Initialize(gameID, isTestMode);
			Debug.Log("Unity Ads Init.");
		}

		// isTimeCount blocks repeated presses until Update resets it, once an ad is shown; a
		// second press shows the warning instead.
		if(!isTimeCount && isNetworkReachable){
				if (Advertisement.isInitialized) {
					if(Advertisement.isReady()){
						isTimeCount = true;
						ShowOptions options = new ShowOptions();
						options.pause = true;
						// The coin bonus is granted for any show result, not only when the ad is
						// watched to the end.
						options.resultCallback = result => {
							AddCoinBonus(addCoin);
						};
						Advertisement.Show(null,options);
					}else{
						Debug.Log("Advertisment.isReady is False.");
					}
				}
		}else if(Warning != null){
			Warning.SetActive(true);
		}
	}

	/// <summary>
	/// Records the reward time, saves, and refreshes the coin display, so the cooldown restarts
	/// from now.
	/// </summary>
	public void AddCoinBonus(int coin){
		Player.GetPlayer ().SetIsFirstUnityAds (false);
		int nowCoin = Player.GetPlayer ().GetCoin();
		Player.GetPlayer ().SetCoin (nowCoin + coin);
		isTimeCount = true;
		AdsCoinEffects ace = unityAdsButton.GetComponentInChildren<AdsCoinEffects> ();
		if (ace != null) {
			ace.createEffects ();
		}
		Player.GetPlayer ().SetLastTimeUnityAds (
			System.DateTime.Now
		);
		GameData.GetInstance ().Save ();
		GameObject.Find("GameController").GetComponentInChildren<GameContoroller>().LoadCoin();
	}

	/// <summary>
	/// 広告の時間が経過しているかどうかを見ます。
	/// </summary>
	/// <returns><c>true</c> if is time elapsed the specified lastTime nowTime interval; otherwise, <c>false</c>.</returns>
	/// <param name="lastTime">Last time.</param>
	/// <param name="nowTime">Now time.</param>
	/// <param name="interval">Interval.</param>
	private static bool IsTimeElapsed (System.DateTime lastTime, 
		System.DateTime nowTime, int interval = 0){
		// The time passed between the two. Example: 10:58 to 11:01 gives 3 minutes.
		System.TimeSpan ts = nowTime - lastTime;
		// Any day difference, even a negative one, counts as elapsed.
		if(ts.Days > 0 || ts.Days < 0){
			return true;
		}
		if(ts.Hours > 0){
			return true;
		}
		if(ts.Minutes >= interval){
			return true;
		}
		return false;
	}
}
