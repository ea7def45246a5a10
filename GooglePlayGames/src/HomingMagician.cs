using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Magician that telegraphs with a circle and timer bar, then fires a pooled homing projectile.
/// </summary>
public class HomingMagician : EnemyContoroller {

	/*****************
	　sound etc...
	*****************/

	//magic square
	public GameObject magicSquare;

	//chanet se
	public AudioClip chant;

	//timer
	public GameObject magicBar;

	//attack effect02
	public GameObject attackEffect02;


	/*****************
	 declaration
	*****************/

	//player position
	private Transform player;

	//is attack?
	private bool isAttack;

	//play chant?
	private bool isPlayChantSE;

	//play controller
	private PlayerController playerController;	

	//magic circle
	private GameObject mySquare;

	//magic timer
	private GameObject myBar;

	//object destroy position
	public float destoryPosX = 6;

	//my magic circle instantiate
	List<GameObject> magic = new List<GameObject>();

	//activate my circle
	List<bool> isMagicActive = new List<bool>();

	//status
	private HomingMagicianData myStatus;

	/*****************
	　function
	*****************/
	// Use this for initialization
	void Start () {
	
		//find player transform
		player = GameObject.Find ("Player").transform;

		//initial interval calculation
		SetInitInterval ();

		//set audio
		audioSource.clip = SE;
		audioSource.volume = EvvaRio.Player.GetPlayer().GetSoundVolume();

		//player script
		playerController = player.GetComponent<PlayerController>();

		// This replaces the reference set in Init with the same component and switches its clip to
		// the chant. The volume set above stays.
		audioSource = gameObject.GetComponent<AudioSource> ();
		audioSource.clip = chant;
	}
	
	// Update is called once per frame
	void Update () {

		//find player transform when the player transform does not exist
		if (player == null) {
			// Find returns null if "Player" is missing, and .transform then throws.
			player = GameObject.Find ("Player").transform;
		}

		//distance calculation
		if (Math.Abs(player.position.z - transform.position.z) <= Common.spaceSize * myStatus.SearchRange) {
			//is attack object active?
			isAttack = playerController.GetIsActive ();
		}
			
			
		// The chant loops by restarting whenever the clip finishes, from the circle's appearance
		// until the shot.
		if (isPlayChantSE) {
			audioSource.clip = chant;
			if (!audioSource.isPlaying) {
				audioSource.Play ();
			}
		}

		//is attack?
		if (isAttack && !gc.GetIsPause()) {
			
			//計測スタート
			mTimeCount += Time.deltaTime;

			//attack read mode
			if (mTimeCount >= myStatus.IntervalTime && mAttackMotionNum == (int)AttackStutasNum.eWait) {

				//manage animator
				mAttackMotionNum = (int)AttackStutasNum.eAttackStart;				
				// The timer is reset so the following WaitTime is counted from the start of the
				// chant.
				mAnima.SetInteger (mAttackKey, mAttackMotionNum);

				//検出時間初期化
				mTimeCount = 0;

				//start of attackmode instantiate
				if (mySquare) {
					mySquare.SetActive (true);	

				} else {
					mySquare = Instantiate (magicSquare);
					mySquare.transform.parent = gameObject.transform;
					mySquare.transform.position = gameObject.transform.position;
				}

				//play chant se
				isPlayChantSE = true;

				//timer instantiate
				myBar = Instantiate (magicBar);				
				// A new bar is made on every attack and destroyed when the shot fires.
				myBar.transform.SetParent (transform, false);
				myBar.transform.position = transform.position + new Vector3 (0, 1.5f, 0);

				//rotation
				myBar.transform.rotation = Quaternion.Euler (new Vector3 (0.0f, gameObject.transform.eulerAngles.y, 0.0f));

				myBar.GetComponent<MagicBar> ().SetWaitTime (myStatus.WaitTime);

			} else if (mTimeCount >= myStatus.WaitTime && mAttackMotionNum == (int)AttackStutasNum.eAttackStart) {

				//timer destroy
				Destroy (myBar);

				//manage animator
				mAttackMotionNum = (int)AttackStutasNum.eAttack;
				mAnima.SetInteger (mAttackKey, mAttackMotionNum);

					//attack isactive detection
					int count = 0;
					bool isFind = false;

					for (int i = 0; i < isMagicActive.Count; i++) {
						if (!isMagicActive [i]) {
							isFind = true;
							count = i;
							break;
						}
					}

					//direction decision
					int direction = 0;
					if (myStatus.Direction == Common.directionRight) {
						direction = 1;
					} else if (myStatus.Direction == Common.directionLeft) {
						direction = -1;
					}

					// Reused projectiles appear one space to the side, while new ones appear
					// centered over the magician at the line below.
					if (isFind) {
						//set instantiate object acactive
						magic [count].SetActive (true);

						//is magic active
						isMagicActive [count] = true;

						magic [count].transform.position = new Vector3(transform.position.x + Common.spaceSize * direction, transform.position.y + Common.spaceSize / 2, transform.position.z);


					} else {

						//instantiate object
						GameObject newMagic = Instantiate (attackObject);
						newMagic.transform.parent = gameObject.transform;

						HomingMagic homingMagic = newMagic.GetComponent<HomingMagic> ();
						homingMagic.SetAttackEffect (attackEffect);
						homingMagic.SetAttackEffect02 (attackEffect02);
						homingMagic.SetDestoryPos (destoryPosX);
						homingMagic.SetSpeed (myStatus.Speed);	
						homingMagic.SetRotSpeed (myStatus.AngleLimit);	
						homingMagic.SetLimitTime(myStatus.HomingTimeLimit);
						homingMagic.SetMoveDirection (direction);
						// The index is the list count before Add, matching the slot it takes.
						homingMagic.SetIndex(magic.Count);
						homingMagic.SetParent(this);

						magic.Add(newMagic);	
						isMagicActive.Add(true);

						newMagic.transform.position = new Vector3(transform.position.x, transform.position.y + Common.spaceSize / 2, transform.position.z);

						homingMagic.Attack();
					}


				//play chant se
				isPlayChantSE = false;

				//normal attack SE
				audioSource.clip = SE;
				// Play is called twice in the same frame; the second call restarts the same clip.
				audioSource.Play();


				//timer initialized
				mTimeCount = 0;

				//play se attack
				audioSource.Play ();

				//circle destroy
				mySquare.SetActive(false);

			} else if (mTimeCount >= myStatus.IntervalTime / 2 && mAttackMotionNum == (int)AttackStutasNum.eAttack) {
				//manage animator status
				mAttackMotionNum = (int)AttackStutasNum.eWait;
				mAnima.SetInteger (mAttackKey, mAttackMotionNum);

				//attack active initialized
				isAttack = false;
				// The chant clip is ready again, but it plays only once isPlayChantSE is set.
				audioSource.clip = chant;
			}
		}
	}

	public void SetIsMagicActive(bool isActive, int index) {
		if (index < isMagicActive.Count) {
			isMagicActive [index] = isActive;
		} else {
			Debug.LogError ("not find index");
		}
	}

	public void SetData(HomingMagicianData data) {

		//datas
		myStatus = data;

		//initialized funtion
		Init ();

		//rotation change
		CharaRotation (myStatus.Direction);

		// This adds to the zero set by Init, giving the random first-attack delay.
		mTimeCount += myStatus.IntervalTime * initIntervalCoefficient;
	}
}
