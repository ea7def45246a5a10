/*
 * Drives the player character in two modes. In view mode it turns the model by horizontal drag and
 * plays a slowed jump, with a delayed sound, when the model is tapped. Otherwise it turns flicks
 * or taps into one-cell moves, eases the transform to the target cell and snaps x to the grid. It
 * also queues coin effects, shows markers and reacts to platforms, limits and line magic through
 * trigger callbacks. Start must run first, because it spawns the character model and caches the
 * Animator, renderer and blink component that every other method uses. Die records the death type,
 * counts it, sends GameEnd to the game controller and saves.
 */
using System;
using UnityEngine;
using RoadCrossing_Custom;

public class PlayerController : RCGPlayer
{
	#region variable

	// ビューモードか
	public bool isViewMode;
	// シェア表示か
	public bool isShare;
	// ジャンプ音
	public AudioClip junpSE;
	// 死亡エフェクト
	public GameObject dieEffectRiver;
	public GameObject dieEffectMagicThunder;
	public GameObject dieEffectMagicFlame;
	public GameObject dieEffectArrow;
	public GameObject dieEffectSlash;
	public GameObject dieEffectCommon;
	// 獲得エフェクト
	public GameObject addCoinEffect;
	public GameObject addItemEffect;
	public GameObject addCoinCount;
	// マーカー
	public GameObject targetIcon;
	public GameObject keyEmotion;
	// 川に落ちた時の音
	public AudioClip dieRiverSE;

	private AudioSource audioSource;
	private Vector2 touchBeginPos;
	private Vector2 touchEndPos;
	private float jumpLength;
	/// <summary>
	/// Gates touch moves, pickups and Die. Start sets it false, SetIsActive sets it, and any death
	/// that takes effect clears it.
	/// </summary>
	private bool isActive;
	private Animator anima;
	private int jumpKey;
	private int downSlashKey;
	private int downMagicKey;
	private int downKey;
	/// <summary>
	/// Kept by AddContactCounter and SubContactCounter and never below 0. While it is positive, the
	/// x snap after a move is skipped and touching a MoveLimits child blocks moves.
	/// </summary>
	private int contactCounter;
	private GameObject character;
	private GameObject wood;
	private GameObject targetMarker;
	private GameObject keyMarker;
	private CoinNumberController coinNumber;
	/// <summary>
	/// Divisor of the screen width. A drag longer than Screen.width / this on either axis counts as
	/// a flick.
	/// </summary>
	private float JudgmentCriteria;
	/// <summary>
	/// Seconds the target marker stays shown. SetTargetTime adds to it and GameUpdate counts it
	/// down.
	/// </summary>
	private float targetTime;
	private bool isDie;
	private float countTime;
	private int deliveryCoin;
	private int deathTypeID;
	/// <summary>
	/// Set by death types 3, 4 and 8. After that, OnTriggerStay destroys a touched Wood(Clone)
	/// platform and drops the player into the river.
	/// </summary>
	private bool canDeleteWood;
	/// <summary>
	/// Set when a move is redirected onto a scaffolding cell. While it is set, CancelMove does
	/// nothing, and OnTriggerStay clears it once the player settles.
	/// </summary>
	private bool canPenetration;
	private bool isHitLineMagi;
	/// <summary>
	/// Starts the timer that delays the jump sound after a release.
	/// </summary>
	private bool canCountDelayTime;
	private Transform lineMagi;
	private float sePlayTimeCount;
	/// <summary>
	/// Pending coin ticks. GameUpdate plays one tick every coinEffectIntervalTime seconds.
	/// </summary>
	private int coinEffectCount;
	private float coinEffectTime;
	/// <summary>
	/// True while a view-mode press is held; the model turns with the drag.
	/// </summary>
	private bool isSeize;
	private GameObject touchObj;
	/// <summary>
	/// Set when a view-mode press begins on this object. A jump on release needs it.
	/// </summary>
	private bool canAnimation;
	/// <summary>
	/// Texture captured in Start and restored after the tapped face has shown for blinkTime.
	/// </summary>
	private Texture charaTex;
	private SkinnedMeshRenderer skinRenderer;
	private Blink blink;
	private bool isBlink;
	private float blinkTimeCount;
	private float jumpIntervalCount;

	// 定数のスピード
	public float motionSpeed = 0.5f;
	// 連続でコインが加算される時間
	public float coinEffectIntervalTime = 0.2f;
	// 川に落ちた後に体を削除される時間
	public float colliderDestryTime = 0.5f;
	// 決定音が再生される時間
	public float sePlayDelayTime = 0.2f;
	// 瞬きテクスチャ名
	public string texName = "_01";
	// 瞬きテクスチャ枚数
	public int texCount = 3;
	// 瞬きを行う時間
	public float blinkTime = 5.0f;
	/// <summary>
	/// Seconds after a view-mode jump before another tap can start one.
	/// </summary>
	public float viewJampInterval = 1.0f;

	// 移動ができるか
	private bool canMove = true;
	// 足場にフィットできるか
	private bool canFitWoodPos = true;
	// ジャンプができているか
	private bool canJump = true;

	#endregion

	#region Method

	void Start ()
	{	
		// セーブデータロード
		EvvaRio.GameData.GetInstance().Load();
		// Touch moves stay off until SetIsActive(true) is called.
		isActive = false;

		// スマホが端末か判定
		if (EvvaRio.Player.GetPlayer().GetIsTablet())
		{
			// 端末での判定値変更
			JudgmentCriteria = Common.tabletFlick;
		}
		else
		{
			// スマホでの判定値を変更
			JudgmentCriteria = Common.smartFlick;
		}
		
		// One move covers one grid cell of this length.
		jumpLength = Common.spaceSize;
		
		// オーディオ関連の初期化
		audioSource = gameObject.GetComponent<AudioSource>();
		audioSource.volume = EvvaRio.Player.GetPlayer().GetSoundVolume();
		audioSource.clip = junpSE;
		
		// 現在位置の取得
		thisTransform = transform;
		// プレイヤーの位置
		targetPosition = thisTransform.position;
		// ゲームコントローラーを取得
		gameController = GameObject.FindGameObjectWithTag("GameController");

		// View mode shows the viewed character. Only normal play also caches the coin text.
		int characterID;
		// もしビューモードなら
		if (isViewMode) {
			// キャラクター情報を取得
			characterID = EvvaRio.Player.GetPlayer ().GetViewCharacterID ();
		} else if( isShare ){
			// キャラクターのIDを取得
			characterID = EvvaRio.Player.GetPlayer().GetCharacterID();
		}else{
			// キャラクターのIDを取得
			characterID = EvvaRio.Player.GetPlayer().GetCharacterID();
			// コイン表示オブジェクトを取得
			coinNumber = GameObject.Find("CoinText").GetComponent<CoinNumberController>();
		}
		
		// キャラクター情報を取得
		Item itemObject = Item.GetItem(characterID);
		
		// キャラクター生成
		character = Instantiate(Resources.Load(Common.characterModelPath + itemObject.ModelName)) as GameObject;
		// Parenting makes the model follow every move. The death paths that destroy all children
		// remove it too.
		character.transform.parent = gameObject.transform;
		character.transform.position = transform.position;
		
		// Animatorのキャッシュ
		jumpKey = Animator.StringToHash("Jump");
		downSlashKey = Animator.StringToHash("Down");
		downMagicKey = Animator.StringToHash("Down_2");
		downKey = Animator.StringToHash("Down_3");
		
		// プレイヤーAnimatorを取得
		anima = gameObject.GetComponentInChildren<Animator>();
		skinRenderer = character.GetComponentInChildren<SkinnedMeshRenderer>();
		blink = character.GetComponentInChildren<Blink>();
		// Captured before any ChangeTex call, so ChangeTex(charaTex) can restore the original
		// texture.
		charaTex = skinRenderer.material.mainTexture;
		
		// ターゲットマーカー生成
		targetMarker = Instantiate(targetIcon);
		// The false argument keeps the prefab's local offset relative to the player.
		targetMarker.transform.SetParent(transform, false);
		targetMarker.SetActive(false);
		
		// 鍵必要マーカー生成
		keyMarker = Instantiate(keyEmotion);
		keyMarker.transform.SetParent(transform, false);
		keyMarker.SetActive(false);
		
		// Share mode copies the player's rotation onto the model and stops its blinking.
		if(isShare) {
			character.transform.localRotation = transform.rotation;
			blink.SetCanBlink(false);
		}
	}
	
	void Update()
	{
		if (isViewMode)
		{
			ViewUpdate();
		}
		else
		{
			GameUpdate();
			
			// After a death, the box collider is turned off once colliderDestryTime seconds have
			// passed, 0.5 s by default.
			if(isDie){
				countTime += Time.deltaTime;
				
				if(colliderDestryTime <= countTime){
					gameObject.GetComponent<BoxCollider>().enabled = false;
					
				}
			}
		}
	}
	
	private void GameUpdate()
	{
		// 動作限界範囲のz座標を更新
		if (moveLimits)
		{
			// The limits follow only the player's z; their x and y are set to 0.
			Vector3 movePos;
			movePos = new Vector3();
			movePos.z = thisTransform.position.z;
			moveLimits.position = movePos;
		}
		// The press start is recorded even while inactive, so a release can be measured against
		// it.
		if(Input.GetMouseButtonDown(0)){
			touchBeginPos = (Vector2)Input.mousePosition;
		}
		
		// アクティブだったら
		if (isActive)
		{
			// Moveを取る時間を減らしていく
			if (moveDelay > 0)
			{
				// moveDelay is set by CancelMove and blocks new moves until it runs out.
				moveDelay -= Time.deltaTime;
			}
			
			// 連続でコインを加算する
			if(coinEffectCount > 0){
				// Example: AddCoinEffect(3) with the default 0.2 s interval updates the coin text
				// and spawns an effect at about 0.2 s, 0.4 s and 0.6 s.
				coinEffectTime += Time.deltaTime;
				if(coinEffectTime >= coinEffectIntervalTime){
					// もしコイン数が入っていなければ
					if(coinNumber == null){
						// コイン表示オブジェクトを取得
						coinNumber = GameObject.Find("CoinText").GetComponent<CoinNumberController>();
					}
					coinNumber.SetCoinText();
					coinEffectTime = 0;
					coinEffectCount -= 1;
					
					GameObject obj = Instantiate(addCoinEffect);
					obj.transform.SetParent(transform, false);
				}
			}
			
			// 停止時間があったら
			if (targetTime > 0)
			{
				// 停止時間を減らしていく
				targetTime -= Time.deltaTime;
				// ターゲットマーカーを有効にする
				targetMarker.SetActive(true);
			}
			else
			{
				// ターゲットマーカーを無効にする
				targetMarker.SetActive(false);
			}
			
			// 移動していない時
			if (!isMoving && (moveDelay <= 0) && Time.timeScale > 0)
			{
				if (Input.GetMouseButtonUp(0))
				{
					touchEndPos = (Vector2)Input.mousePosition;
					canCountDelayTime = true;
					// This is begin minus end, so a swipe up the screen gives a negative y.
					Vector2 dragVec = new Vector2(touchBeginPos.x - touchEndPos.x, touchBeginPos.y - touchEndPos.y);
					// Example: on a 1080-pixel-wide screen with a divisor of 10, a drag needs more
					// than 108 pixels on one axis to count as a flick.
					if (Math.Abs(dragVec.y) > Screen.width / JudgmentCriteria || Math.Abs(dragVec.x) > Screen.width / JudgmentCriteria)
					{
						// The vertical direction wins only when it is strictly larger; ties go
						// horizontal.
						if (Math.Abs(dragVec.x) < Math.Abs(dragVec.y))
						{
							// A positive y means the finger moved down the screen.
							if (dragVec.y > 0)
							{
								Move("backward");
							}
							else
							{
								Move("forward");
							}
						}
						else
						{
							// A negative x means the finger moved right.
							if (dragVec.x < 0)
							{
								Move("right");
							}
							else
							{
								Move("left");
							}
						}
					}
					else
					{
						// A drag below the threshold is a tap, and a tap always moves forward.
						Move("forward");
					}
				}
			}
			// マスの移動量に調整
			else
			{
				// This branch also runs while moves are blocked by delay or pause. When the player
				// already sits on the target, it just clears isMoving and snaps.
				if (thisTransform.position != targetPosition)
				{
					// Moves at speed units per second. With timeScale 0, deltaTime is 0, so the
					// player holds still.
					thisTransform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * speed);
				}
				else
				{
					isMoving = false;
					
					// ジャンプアニメーションを終わる
					anima.SetBool(jumpKey, false);

					// マスの調整
					// The distance past the cell to the left, also for negative x.
					float adjustment = (thisTransform.position.x % Common.spaceSize + Common.spaceSize) % Common.spaceSize;
					// Snapping is skipped while contactCounter is positive. Example with cell size
					// 1: x 2.7 gives 0.7 and moves +0.3 to 3; x -0.3 also gives 0.7 and moves to
					// 0; x 2.2 moves back to 2.
					if (contactCounter <= 0)
					{
						if (adjustment >= Common.spaceSize / 2)
						{
							thisTransform.position += new Vector3(Common.spaceSize - adjustment, 0, 0);
						}
						else if (0 < adjustment && adjustment < Common.spaceSize / 2)
						{
							thisTransform.position -= new Vector3(adjustment, 0, 0);
						}
					}
				}
			}
		}
		
		// ラインマジックの移動する
		if (isHitLineMagi)
		{
			// While line magic holds the player, their x copies it every frame, even when
			// inactive.
			transform.position = new Vector3(lineMagi.position.x, transform.position.y, transform.position.z);
		}
		
		// 足音が再生されるのを遅延
		if (canCountDelayTime && canMove)
		{
			// The jump sound plays sePlayDelayTime seconds after the release, but only while moves
			// are allowed. The volume is read again each time, so a setting change takes effect.
			sePlayTimeCount += Time.deltaTime;
			
			if (sePlayTimeCount >= sePlayDelayTime)
			{
				sePlayTimeCount = 0;
				canCountDelayTime = false;

				// 音のボリュームを変更
				audioSource.volume = EvvaRio.Player.GetPlayer().GetSoundVolume();
				// ジャンプ音を再生
				audioSource.clip = junpSE;
				audioSource.Play();
			}
		}
	}
	
	private void ViewUpdate()
	{
		// Cleared every frame, so a jump set on release lasts only until the next frame.
		anima.SetBool(jumpKey, false);
		
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			
			if (Physics.Raycast(ray, out hit))
			{
				// When the ray misses, touchObj keeps its last value. The release branch resets it
				// to null.
				touchObj = hit.collider.gameObject;
			}
			
			if( touchObj && touchObj.name == gameObject.name){
				canAnimation = true;
				// While the model is held, it shows the texName texture and stops blinking.
				ChangeTex(texName);
				if(blink != null){
					blink.SetCanBlink(false);
				}
			}
			
			if(!isSeize){
				touchBeginPos = (Vector2)Input.mousePosition;
				isSeize = true;
			}
			
		}else if(Input.GetMouseButtonUp(0)){
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			
			if (Physics.Raycast(ray, out hit))
			{
				touchObj = hit.collider.gameObject;
			}
			
			// A jump needs the press and the release both on this object, and the cooldown must be
			// over.
			if( touchObj && canJump && touchObj.name == gameObject.name && canAnimation){
				// The Animator stays at motionSpeed after this. The default 0.5 plays at half
				// speed.
				anima.speed = motionSpeed; 
				anima.SetBool(jumpKey, true);
				isBlink = true;
				
				canCountDelayTime = true;
				
				canJump = false;
			}
			// The tapped face returns after blinkTime also when no jump follows.
			isBlink = isBlink || canAnimation;
			isSeize = false;
			touchObj = null;
			canAnimation = false;
		}
		
		if(isSeize){
			touchEndPos = (Vector2)Input.mousePosition;
			// Each frame, the horizontal pixel change is subtracted as degrees of yaw. For
			// example, a 30-pixel drag right turns the model -30°.
			Vector3 angle = new Vector3( 0, touchEndPos.x - touchBeginPos.x, 0);
			gameObject.transform.eulerAngles -= angle;
			touchBeginPos = touchEndPos;
		}
		
		if(!canJump){
			jumpIntervalCount += Time.deltaTime;
			
			if(jumpIntervalCount >= viewJampInterval){
				jumpIntervalCount = 0;
				canJump = true;
			}
		}
		
		
		if(isBlink){
			blinkTimeCount += Time.deltaTime;
			
			// After blinkTime seconds, the original texture and blinking come back.
			if(blinkTimeCount >= blinkTime){
				blinkTimeCount = 0;
				isBlink = false;
				ChangeTex(charaTex);
				blink.SetCanBlink(true);
			}
		}
		
		if (canCountDelayTime)
		{
			sePlayTimeCount += Time.deltaTime;
			
			// The delay is divided by motionSpeed: 0.2 / 0.5 gives 0.4 s, so it stretches as the
			// animation slows.
			if (sePlayTimeCount >= sePlayDelayTime * (1.0f / motionSpeed) )
			{
				sePlayTimeCount = 0;
				canCountDelayTime = false;
				
				// 音のボリュームを変更
				audioSource.volume = EvvaRio.Player.GetPlayer().GetSoundVolume();
				// ジャンプ音を再生
				audioSource.clip = junpSE;
				audioSource.Play();
			}
		}
	}

	// プレイヤーを移動させるメソッド
	public override void Move(string moveDirection)
	{
		// Moves are ignored while one is in progress, while delayed, or while a limit blocks them.
		if (!isMoving && moveDelay <= 0 && canMove)
		{
			isMoving = true;
			
			// ジャンプアニメーションを発生させる
			anima.SetBool(jumpKey, true);
			
			// Directions match without regard to case.
			switch (moveDirection.ToLower())
			{
			// キーが以下の値である時
			case "forward":
				thisTransform.eulerAngles = new Vector3(0, 0, 0);
				// The target is one cell along +z, with x and z rounded to whole units.
				targetPosition = thisTransform.position + new Vector3(0, 0, jumpLength);
				targetPosition.x = Mathf.Round(targetPosition.x);
				targetPosition.z = Mathf.Round(targetPosition.z);
				// CancelMove sends the player back to this position.
				previousPosition = thisTransform.position;
				break;
			case "backward":
				thisTransform.eulerAngles = new Vector3(0, 180, 0);
				targetPosition = thisTransform.position + new Vector3(0, 0, -jumpLength);
				targetPosition.x = Mathf.Round(targetPosition.x);
				targetPosition.z = Mathf.Round(targetPosition.z);
				previousPosition = thisTransform.position;
				break;
			case "right":
				thisTransform.eulerAngles = new Vector3(0, 90, 0);
				previousPosition = thisTransform.position;
				targetPosition.x = Mathf.Round(targetPosition.x);
				targetPosition.z = Mathf.Round(targetPosition.z);
				// The target is one cell along x from the current position.
				targetPosition = thisTransform.position + new Vector3(jumpLength, 0, 0);
				break;
			case "left":
				thisTransform.eulerAngles = new Vector3(0, -90, 0);
				previousPosition = thisTransform.position;
				targetPosition.x = Mathf.Round(targetPosition.x);
				targetPosition.z = Mathf.Round(targetPosition.z);
				targetPosition = thisTransform.position + new Vector3(-jumpLength, 0, 0);
				break;
			default:
				thisTransform.eulerAngles = new Vector3(0, 0, 0);
				targetPosition = thisTransform.position + new Vector3(0, 0, jumpLength);
				targetPosition.Normalize();
				previousPosition = thisTransform.position;
				break;
			}
			// The legacy Animation clip is played only when both the component and the clip are
			// present.
			if (GetComponent<Animation>() && animationMove)
			{
				GetComponent<Animation>().Stop();
				GetComponent<Animation>().Play(animationMove.name);
				GetComponent<Animation>()[animationMove.name].speed = speed;
			}
		}
	}
	
	public override void Die(int deathType)
	{
		// Calls after a death are ignored, because each death that takes effect clears isActive.
		if (isActive)
		{
			// 死亡タイプを保存
			deathTypeID = deathType;
			
			GameObject obj;
			// Flame, thunder, slash and dead-line effects attach to or start at this child of the
			// model.
			GameObject characterEffectController = character.transform.FindChild("Root").FindChild("CenterRoot").gameObject;
			
			targetMarker.SetActive(false);
			keyMarker.SetActive(false);
			
			// Death types 1 and 9 and unknown values end the game without an effect of their own.
			// Type 2 ends it only while the player stands still.
			switch (deathType)
			{
			case 1:
				// プレイヤーは動けなくする
				isActive = false;
				anima.SetBool(jumpKey, false);
				anima.SetBool(downKey, true);
				gameController.SendMessage("GameEnd");
				
				isDie = true;
				break;
			case 2:
				// もしプレイヤーが動いていないなら
				if(!isMoving){
					// 川に落ちた回数を加算する
					EvvaRio.Player.GetPlayer().SetDieTypeRiver(EvvaRio.Player.GetPlayer().GetDieTypeRiver() + 1);

					// プレイヤーは動けなくする
					isActive = false;

					// 影響の音を再生
					audioSource.clip = dieRiverSE;
					audioSource.Play();
					anima.SetBool (jumpKey, false);
					// Removes the model and both markers, so the player disappears into the river.
					foreach(Transform t in gameObject.transform){
						Destroy(t.gameObject);
					}
					
					// 川に落ちた時のエフェクトを再生
					obj = Instantiate (dieEffectRiver);
					obj.transform.SetParent (transform, false);
					obj.transform.position = transform.position;
					
					gameController.SendMessage ("GameEnd");

					isDie = true;
				}
				break;
			case 3:
				// 火炎魔法で死んだ回数を加算する
				EvvaRio.Player.GetPlayer().SetDieTypeFlame(EvvaRio.Player.GetPlayer().GetDieTypeFlame() + 1);

				// プレイヤーは動けなくする
				isActive = false;

				// 火炎魔法のエフェクトを再生
				obj = Instantiate(dieEffectMagicFlame);
				obj.transform.SetParent(characterEffectController.transform, false);
				obj.transform.position = characterEffectController.transform.position;
				
				anima.SetBool(jumpKey, false);
				anima.SetBool(downMagicKey, true);
				gameController.SendMessage("GameEnd");

				isDie = true;
				// Lets the platform under the body be destroyed later in OnTriggerStay.
				canDeleteWood = true;
				break;
			case 4:
				// 雷魔法で死んだ回数を加算する
				EvvaRio.Player.GetPlayer().SetDieTypeThunder(EvvaRio.Player.GetPlayer().GetDieTypeThunder() + 1);

				// プレイヤーは動けなくする
				isActive = false;
				
				// 雷魔法のエフェクトを再生
				obj = Instantiate(dieEffectMagicThunder);
				obj.transform.SetParent(characterEffectController.transform, false);
				obj.transform.position = characterEffectController.transform.position;
				
				anima.SetBool(downMagicKey, true);
				gameController.SendMessage("GameEnd");

				canDeleteWood = true;
				isDie = true;
				break;
			case 5:
				// 斬激で死んだ回数を加算する
				EvvaRio.Player.GetPlayer().SetDieTypeSlash(EvvaRio.Player.GetPlayer().GetDieTypeSlash() + 1);

				// プレイヤーは動けなくする
				isActive = false;
				anima.SetBool(jumpKey, false);
				
				// 斬激のエフェクトを再生
				obj = Instantiate(dieEffectSlash);
				obj.transform.SetParent (transform, false);
				obj.transform.position = characterEffectController.transform.position;
				
				anima.SetBool(downSlashKey, true);
				gameController.SendMessage("GameEnd");

				isDie = true;
				break;
			case 6:
				// クロスボウに当たって死んだ回数を加算する
				EvvaRio.Player.GetPlayer().SetDieTypeArrow(EvvaRio.Player.GetPlayer().GetDieTypeArrow() + 1);

				// プレイヤーは動けなくする
				isActive = false;
				anima.SetBool(jumpKey, false);
				
				// クロスボウが命中した時のエフェクトを再生
				obj = Instantiate(dieEffectArrow);
				obj.transform.SetParent (transform, false);
				// The arrow effect is placed 0.5 units above the player's origin.
				obj.transform.position = transform.position + new Vector3(0.0f, 0.5f, 0.0f);
				
				anima.SetBool(downKey, true);
				gameController.SendMessage("GameEnd");

				isDie = true;
				break;
			case 7:
				// ラインマジックに轢かれて死んだ回数を加算する
				EvvaRio.Player.GetPlayer().SetDieTypeFlowed(EvvaRio.Player.GetPlayer().GetDieTypeFlowed() + 1);
				isActive = false;
				anima.SetBool(jumpKey, false);
				foreach(Transform t in gameObject.transform){
					Destroy(t.gameObject);
				}
				// Removes the platform last stood on, recorded in OnTriggerStay.
				Destroy(wood);
				audioSource.clip = dieRiverSE;
				audioSource.Play();
				
				// 川に落ちた時のエフェクトを再生
				obj = Instantiate (dieEffectRiver);
				obj.transform.SetParent (transform, false);
				obj.transform.position = transform.position;
				
				gameController.SendMessage ("GameEnd");

				isDie = true;
				break;
			case 8:
				// ライン外に落ちて死んだ回数を加算する
				EvvaRio.Player.GetPlayer().SetDieTypeDeadLine(EvvaRio.Player.GetPlayer().GetDieTypeDeadLine() + 1);
				isActive = false;
				
				// ライン外に落ちて死んだ時のエフェクトを再生
				obj = Instantiate(dieEffectSlash);
				obj.transform.SetParent(transform, false);
				obj.transform.position = characterEffectController.transform.position;
				
				anima.SetBool(jumpKey, false);
				anima.SetBool(downKey, true);
				
				gameController.SendMessage("GameEnd");

				isDie = true;
				canDeleteWood = true;
				break;
			case 9:
				// 嵐に巻き込まれて死んだ回数を加算する
				EvvaRio.Player.GetPlayer().SetDieTypeWind(EvvaRio.Player.GetPlayer().GetDieTypeWind() + 1);

				// プレイヤーは動けなくする
				isActive = false;
				anima.SetBool(jumpKey, false);
				anima.SetBool(downKey, true);
				gameController.SendMessage("GameEnd");

				isDie = true;
				break;
			default:
				// プレイヤーは動けなくする
				isActive = false;
				anima.SetBool(jumpKey, false);
				anima.SetBool(downKey, true);
				gameController.SendMessage("GameEnd");

				isDie = true;
				break;
			}
			
			// Skipped only when a river death was ignored mid-jump.
			if(isDie){
				// 死んだ時のエフェクトを再生
				GameObject ob = Instantiate(dieEffectCommon);
				ob.transform.SetParent(transform, false);
				ob.transform.position = transform.position;
				
				blink.SetCanBlink(false);

				// セーブ
				EvvaRio.GameData.GetInstance().Save();
			}
		}
	}
	
	/// <summary>
	/// Sends the player back by setting the target to previousPosition. GameUpdate then eases them
	/// there, and moveDelay blocks input for moveDelayTime seconds. Nothing happens while moves are
	/// blocked or while the player is settling onto scaffolding.
	/// </summary>
	public override void CancelMove(float moveDelayTime)
	{
		// もし動けるなら
		if (canMove && !canPenetration)
		{
			// スピードを反転
			if (GetComponent<Animation>() && animationMove)
			{
				// Plays the legacy move clip in reverse while the player returns.
				GetComponent<Animation>()[animationMove.name].speed = -speed;
			}
			
			Debug.Log("previousPosition " + previousPosition);
			Debug.Log("targetPosition " + targetPosition);

			// targetPositionを直前のPositionに戻す
			targetPosition = previousPosition;
			// 指定された時間動けなくする
			moveDelay = moveDelayTime;
			// ジャンプのアニメーションを止める
			anima.SetBool(jumpKey, false);
		}
	}

	public void AddCoinEffect (int coins){
		// Only queues the ticks; GameUpdate plays them. The count popup appears at once.
		coinEffectCount += coins;
		
		// コイン獲得数画像を生成
		GameObject obj = Instantiate(addCoinCount);
		obj.transform.SetParent(transform, false);
		obj.transform.position = transform.position;
		obj.GetComponent<CoinCountEffect>().SetNumber(coins);
		obj.GetComponent<CoinCountEffect>().SetRotation(new Vector3(0, transform.eulerAngles.y, 0));
		if(coinNumber == null){
			// コイン表示オブジェクトを取得
			coinNumber = GameObject.Find("CoinText").GetComponent<CoinNumberController>();
		}
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if (isActive)
		{
			// 当たった物がコインだったら
			if (collider.name == "Coin(Clone)")
			{
				// Kept for GetDeliveryCoin.
				deliveryCoin = collider.GetComponent<CoinController>().GetCoin();

				// コインを加算する
				gameController.GetComponent<GameContoroller>().AddCoin(deliveryCoin);
				AddCoinEffect(deliveryCoin);
			}
			
			// 当たった物がアイテムだったら
			if(collider.tag == "Item"){
				GameObject itemModel = collider.transform.gameObject.GetComponent<ItemObjectController>().GetItemModel();
				GameObject obj = Instantiate(addItemEffect);
				obj.transform.SetParent(transform, false);
				obj.transform.position = transform.position + new Vector3(0, Common.spaceSize, 0);
				obj.GetComponent<ItemEffectController>().SetItemObject(itemModel);
			}
			
			// 取ったチェストがアイテムだったら
			if(collider.tag == "Chest" && collider.transform.gameObject.GetComponent<ChestController>().GetIsOpen()){
				GameObject itemModel = collider.transform.gameObject.GetComponent<ChestController>().GetItemModel();
				GameObject obj = Instantiate(addItemEffect);
				obj.transform.SetParent(transform, false);
				obj.transform.position = transform.position + new Vector3(0, Common.spaceSize, 0);
				obj.GetComponent<ItemEffectController>().SetItemObject(itemModel);
			}
			
			// 足場にはさまった時の処理
			if( collider.tag == "Scaffolding"){
				// The target z must equal the scaffolding z exactly. The move is then redirected
				// onto the scaffolding, and CancelMove cannot undo it until OnTriggerStay settles
				// the player.
				if(targetPosition.z == collider.transform.position.z && canFitWoodPos){
					targetPosition = collider.transform.position;
					canPenetration = true;
					canFitWoodPos = false;
				}
			}
			
			// 勝手に移動できる限界に接触したら
			if (contactCounter > 0 && collider.transform.parent != null && collider.transform.parent.name == "MoveLimits")
			{
				// OnTriggerExit clears this again, or kills the player if they left past the
				// limit.
				canMove = false;
			} 
		}
		
		// ラインマジックに当たったら
		if(collider.name == "LineMagic(Clone)")
		{
			// Line magic is handled even when inactive, but not while the game is paused.
			GameContoroller gameControl = gameController.GetComponent<GameContoroller>();
			
			if(!gameControl.GetIsPause())
			{
				isHitLineMagi = true;
				lineMagi = collider.transform;
				
				// CancelMove(0f) returns the target to the previous cell with no input delay.
				CancelMove(0f);
				transform.position = new Vector3(lineMagi.position.x, transform.position.y, transform.position.z);
			}
		}
	}

	void OnTriggerExit(Collider collider)
	{
		// もし制限範囲にいて きょく範囲外に出たら
		if (collider.transform.parent != null && collider.transform.parent.name == "MoveLimits" && !canMove)
		{
			// Leaving a limit while outside its x kills the player as type 7. Leaving it any other
			// way allows moves again.
			if (collider.name == "LimitLeft")
			{
				if(transform.position.x < collider.transform.position.x)
				{
					Die(7);
					return;
				}
			}

			if (collider.name == "LimitRight")
			{
				if(collider.transform.position.x < transform.position.x)
				{
					Die(7);
					return;
				}
			}

			canMove = true;
		}
	}

	void OnTriggerStay(Collider collider)
	{
		// While active and still, the player is set to the scaffolding position every physics
		// step, so they follow it when it moves.
		if (collider.tag == "Scaffolding")
		{
			// もしプレイヤーが動けたら
			if (isActive && !isMoving)
			{
				// プレイヤーの位置を補正する（足場の位置）
				transform.position = collider.gameObject.transform.position;
				// Die(7) destroys this platform.
				wood = collider.gameObject.transform.parent.gameObject;
				canPenetration = false;
				canFitWoodPos = true;
			}
			else
			{
				// 足場が反射材の上に合わさったら足場を消滅させる。（あたり判定を残したまま
				if (collider.transform.parent.name == "Wood(Clone)" && canDeleteWood)
				{
					// Happens only after a death that set canDeleteWood.
					Destroy(collider.transform.parent.gameObject);
					DropDownRiver();
				}
			}
		}
	}

	// プレイヤーが動けるか確認
	public bool GetIsActive()
	{
		return isActive;
	}

	// プレイヤーを動けるように変更する
	public void SetIsActive(bool active)
	{
		isActive = active;
	}

	// プレイヤーの位置を取得する
	public Vector3 GetPosition()
	{
		return transform.position;
	}
	
	// 接触カウンタを足す
	public void AddContactCounter()
	{
		contactCounter += 1;
	}
	
	// 接触カウンタを減らす
	public void SubContactCounter()
	{
		contactCounter -= 1;
		
		// もし0以下なら0に設定する
		if(contactCounter < 0)
		{
			// Keeps extra Sub calls from pushing the count below 0.
			contactCounter = 0;
		}
	}
	
	// 接触カウンタを取得する
	public int GetContactCounter()
	{
		return contactCounter;
	}
	
	// 停止時間を設定する
	public void SetTargetTime(float tTime)
	{
		// Adds rather than replaces: 2 s plus 3 s shows the marker for 5 s.
		targetTime += tTime;
	}
	
	// 川に落ちる処理
	public void DropDownRiver()
	{
		// 影響音が入っていたら
		if(dieRiverSE != null)
		{
			audioSource.clip = dieRiverSE;
			audioSource.Play();
		}
		
		// アニメーターが入っていたら
		if (anima != null)
		{
			anima.SetBool(jumpKey, false);
		}
		
		// キャラクターを削除する
		foreach(Transform t in gameObject.transform)
		{
			Destroy(t.gameObject);
		}
		
		// 川に落ちた時のエフェクトを再生
		GameObject obj = Instantiate (dieEffectRiver);
		obj.transform.SetParent (transform, false);
		obj.transform.position = transform.position;
	}
	
	// 加算されたコイン数を取得
	public int GetDeliveryCoin()
	{
		return deliveryCoin;
	}
	
	// 死亡タイプを取得
	public int GetDeathTypeID()
	{
		return deathTypeID;
	}
	
	// 移動中かを取得
	public bool GetIsMove()
	{
		return isMoving;
	}
	
	// テクスチャを変更
	public void ChangeTex(string texname)
	{
		// The path is built from the model's object name without "(Clone)". Example: a model named
		// Hero(Clone) with "_01" loads texPath + "Hero/tex_Hero_01". If nothing loads, the texture
		// stays as it is.
		string textureName = skinRenderer.gameObject.transform.parent.name;
		textureName = textureName.Replace("(Clone)", string.Empty);
		
		Texture texture = Resources.Load(Common.texPath + textureName + "/tex_" + textureName + texname) as Texture;
		
		if (texture != null)
		{
			skinRenderer.material.mainTexture = texture;
		}
	}
	
	// テクスチャを変更
	public void ChangeTex(Texture tex)
	{
		skinRenderer.material.mainTexture = tex;
	}
	
	public void RemoveLineMagi()
	{
		// Stops the x-following that GameUpdate applies.
		isHitLineMagi = false;
		lineMagi = null;
	}

	public void NotHaveKey(){
		// Only Die hides this marker again.
		keyMarker.SetActive(true);
	}
	#endregion
}
