    /*
     * Shows the player's coin count in a child Text after loading the saved data. SetCoinText
     * raises a local tally by one per call, capped at Common.maxCoin. BonusEffect plays an
     * optional effect on the coin icon and resyncs the tally to the stored coin total.
     */
    using UnityEngine;
using EvvaRio;
using UnityEngine.UI;

public class CoinNumberController : MonoBehaviour {
    public bool isRisult;
    public GameObject addBonusEffect;

    /// <summary>
    /// This is the displayed count; it moves apart from the stored total through SetCoinText until
    /// BonusEffect resyncs it.
    /// </summary>
    private int temCoins;
    private RectTransform viewCoins;
    private GameContoroller gameController;
    private Text coinText;

    private void Start()
    {
        EvvaRio.GameData gameData = EvvaRio.GameData.GetInstance();
        gameData.Load();
        //コインスコア取得してSetCoinに突っ込む
        int num=EvvaRio.Player.GetPlayer().GetCoin();

        //メニュー時テキストコンポーネント取得
         coinText = GetComponentInChildren<Text>();

        coinText.text = num.ToString();
        temCoins = num;

    }

    private void Update()
    {
    }

    public void SetCoins(int num)
    {
        coinText.text = num.ToString();
    }


    public void BonusEffect()
    {
        if (addBonusEffect != null)
        {
            GameObject effect = Instantiate(addBonusEffect);
            Transform parent = GameObject.Find("Coin_Image").transform;

            effect.transform.SetParent(parent);
            effect.transform.position = parent.position;
            // The effect copies this display's scale.
            effect.transform.localScale = this.transform.localScale;
        }

        SetCoins(EvvaRio.Player.GetPlayer().GetCoin());
        temCoins = EvvaRio.Player.GetPlayer().GetCoin();
    }

    public void SetCoinText()
    {
        temCoins++;
        if (temCoins >= Common.maxCoin)
        {
            temCoins = Common.maxCoin;
        }
        coinText.text = temCoins.ToString();
    }
}
