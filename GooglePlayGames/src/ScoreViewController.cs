/*
 * Shows a score as UI text in one of three inspector-chosen modes. Personal best and previous
 * score are read once from player data in Start. The live game score is polled from the game
 * controller every frame, and 0 shows as blank. In live mode, reaching a nonzero multiple of
 * referenceScore plays the attached animation and every listed effect prefab once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScoreViewController : MonoBehaviour
{
	public bool isPersonalBastView;
	public bool isPreviousScore;
	public int referenceScore = 50;
	public int effectsInterval;
	public List<GameObject> effects;
	private int score;
	private RectTransform viewScore;
	private GameContoroller gameController;
	private Text number;
	private Animation anima;
	private bool canEffect;
	
	// Use this for initialization
	void Start ()
	{
		// セーブデータをロード
		EvvaRio.GameData.GetInstance().Load();
		number = GetComponent<Text>();
		
		// ゲーム中のスコア表示なら
		if(!isPreviousScore && !isPersonalBastView)
		{
			gameController = GameObject.Find("GameController").GetComponent<GameContoroller>();
			anima = GetComponent<Animation>();
		}
		
		// 自己ベスト表示なら
		if(isPersonalBastView){
			// 自己ベストを代入
			score = EvvaRio.Player.GetPlayer().GetPersonalBest();
			ScoreChange();

		}else if(isPreviousScore){
			score = EvvaRio.Player.GetPlayer().GetScore();
			ScoreChange();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// 過去のスコア表示じゃなかったら
		if(!isPreviousScore && !isPersonalBastView)
		{
			score = gameController.GetScore();
			
			// スコアが0だったら空の文字列を代入
			if(score == 0){
				number.text = string.Empty;
			}else{
				ScoreChange();
			}
			
			// canEffect rearms only once the score leaves the multiple. With referenceScore 50,
			// the score 50 triggers once even if it holds for many frames, 51 rearms, and 100
			// triggers again.
			if(score != 0 && score % referenceScore == 0){
				if(canEffect){
					canEffect = false;
					// アニメーションを再生
					if(anima.clip != null){
						anima.Play();
					}
					// スコアに対してのエフェクトを発生させる
					foreach(GameObject effect in effects){
						GameObject obj = Instantiate(effect);
						obj.transform.SetParent(transform);
						obj.transform.position = transform.position;
					}
				}
			}else{
				canEffect = true;
			}
		}
	}
	
	// スコアを表示する
	private void ScoreChange(){
		number.text = score.ToString();
	}
}
