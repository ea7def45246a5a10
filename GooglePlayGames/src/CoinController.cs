/*
 * Decides, when a coin spot starts, whether a coin appears and what it is worth. A 100-slot list
 * with coinIncidence true entries is shuffled and one slot is drawn, so coinIncidence works as a
 * percent chance. The value comes from four draws seeded by the stored river seed plus play time.
 * That value is written back as the next seed and picks a copper, silver or gold model. A player
 * touch removes the spot, and GetCoin hands the value out once.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

public class CoinController : MonoBehaviour
{
    private const int MAX_PERCENT = 100;

    public GameObject copper;
    public GameObject silver;
    public GameObject gold;

    private int coinPrice;
    // Use this for initialization

    public int copperRange = 4; //ここ以下だったら銅貨
    public int silverRange = 7; //ここ以下だったら銀貨
    public int goldRange = 10;//ここ以下だったら金貨

    // One generator for every coin, so coins made in the same frame draw apart.
    private static System.Random sRandom = new System.Random();

    void Start()
    {

        List<bool> randomData = new List<bool>();
        int coinIncidence = GameObject.Find("Floors").GetComponent<CreateMap>().GetCoinIncidence();
        //たね作成
        for (int i = 0; i < MAX_PERCENT; i++)
        {
            if (i < coinIncidence)
            {
                randomData.Add(true);
            }
            else
            {
                randomData.Add(false);
            }
        }
        //たねシャッフル
        int last = MAX_PERCENT;
        while (last > 1)
        {
            last--;
            int pick = sRandom.Next(last + 1);
            bool temp = randomData[pick];
            randomData[pick] = randomData[last];
            randomData[last] = temp;
        }

        //たね抽選
        int n = sRandom.Next(MAX_PERCENT);

        //生成するかどうか
        if (randomData[n] == false)
        {
            Destroy(gameObject);
        }

        //コインの額を決定

        System.Random r = new System.Random(Player.GetPlayer().GetRiverSeed() + (int)Time.time);
        int rand1 = r.Next(1, (Common.maxCoinPrice / 2) + 1);
        int rand2 = r.Next(1, (Common.maxCoinPrice / 2) + 1);
        int rand3 = r.Next(1, (Common.maxCoinPrice / 2) + 1);
        int rand4 = r.Next(1, (Common.maxCoinPrice / 2) + 1);

        // The value is the gap between two sums of draws plus 2, so it is at least 2; draws
        // 3,1,2,4 give |3+2-(1+4)|+2 = 2.
        coinPrice = System.Math.Abs(rand1 + rand3 - (rand2 + rand4)) + 2;

        // A value of 9 becomes maxCoinPrice when the first or fourth draw is even.
        if(coinPrice == 9)
        {
            if(rand1 % 2 == 0 || rand4 % 2 == 0)
            {
                coinPrice = Common.maxCoinPrice;
            }
        }

        // Feeding the value back as the seed makes the next coin's draws depend on this one.
        Player.GetPlayer().SetRiverSeed(coinPrice);
        Debug.Log("coin price = " + coinPrice);

        //種類を決定
        GameObject coinObject;
        // With the default ranges, 2–4 is copper, 5–7 is silver and anything higher is gold.
        if (coinPrice <= copperRange)
        {
            //銅貨
            coinObject = Instantiate(copper);
        }
        else if (coinPrice <= silverRange)
        {
            //銀貨
            coinObject = Instantiate(silver);

        }
        else
        {
            //金貨
            coinObject = Instantiate(gold);
        }
        coinObject.transform.SetParent(transform, false);
        coinObject.transform.position = transform.position;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Destroy(gameObject);
        }
    }
    public int GetCoin()
    {
        int getCoin = coinPrice;
        // Zeroed, so a second call returns 0.
        coinPrice = 0;

        return getCoin;
    }
}
