using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Magician that marks spots around the player's position, then strikes them all at once.
/// </summary>
public class RangeMagician : EnemyContoroller {

	/*****************
	　mode
	*****************/
	//magic triangle position
	//list is triangle position
	public List<Vector3> targetPosition;

	//magic square
	public GameObject magicSquare;

	//magician square
	public GameObject magicionSquare;

	//timer
	public GameObject magicBar;

	/*****************
	　declaration
	*****************/

	//player position
	private Transform player;

	//is attack?
	private bool isAttack;

	//target position
	private Vector3 temPosition;

	//magic circle
	private GameObject mySquare;

	//timer
	private GameObject myBar;

	//is can attack?
	private bool isStartAttack;

	//status
	private RangeMagicianData myStatus;

	//limit time
	public float limitTime = 0.3f;

	//my magic
	List<GameObject> magiObject = new List<GameObject>();

	//my magic
	List<Magic> magi = new List<Magic>();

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

		//instantiate
		for (int i = 0; i < targetPosition.Count; i++) {

			//instantiate
			GameObject magicObj = Instantiate (attackObject);
			magiObject.Add(magicObj);

			// The GetComponent happens right after Add, so index i is valid.
			magi.Add(magiObject[i].GetComponent<Magic>());

			//magic parent set
			magiObject[i].transform.parent = gameObject.transform;
			magi [i].SetEffect (attackEffect);
			magi [i].SetLimitTime (limitTime);
			magi [i].SetSquare (magicSquare);
			magi [i].SetClip (SE);

			//hide
			magiObject [i].SetActive (false);
		}
	}

	// Update is called once per frame
	void Update () {

		//find player transform when the player transform does not exist
		if (player == null) {
			player = GameObject.Find ("Player").transform;
		}

		//distance calculation
		if (Math.Abs(player.position.z - transform.position.z) <= Common.spaceSize * myStatus.SearchRange) {
			isAttack = true;
			// isStartAttack follows the range each frame, so a new attack begins only while the
			// player is in range.
			isStartAttack = true;
		}	else {
			isStartAttack = false;
		}

		//is attack?
		if (isAttack && !gc.GetIsPause()) {
			
			//計測スタート
			mTimeCount += Time.deltaTime;

			//attack read mode
			if (mTimeCount >= myStatus.IntervalTime && mAttackMotionNum == (int)AttackStutasNum.eWait && isStartAttack) {

				//manage animator
				mAttackMotionNum = (int)AttackStutasNum.eAttackStart;				
				mAnima.SetInteger (mAttackKey, mAttackMotionNum);

				//検出時間初期化
				mTimeCount = 0;

				//get the target position
				temPosition = player.transform.position;

				//set target magic position
				for (int i = 0; i < targetPosition.Count; i++) {

					//instantiate object active
					magiObject[i].SetActive(true);

					// Offsets are in grid spaces. Example: an offset of (1,0,0) is one spaceSize
					// to the side of the captured position.
					magiObject [i].transform.position = temPosition + targetPosition [i] * Common.spaceSize;

					//waning
					if (i == 0) {
						// Only the first Magic is told to warn.
						magi[i].Warning();
					}
				}

				//magic circle
				if (!mySquare) {
					mySquare = Instantiate (magicionSquare);
					mySquare.transform.parent = gameObject.transform;
				}

				//manager position
				mySquare.transform.position = gameObject.transform.position;

				//set active
				mySquare.SetActive (true);


				//timer instantiate
				myBar = Instantiate (magicBar);
				myBar.transform.SetParent (transform, false);
				myBar.transform.position = transform.position + new Vector3 (0, 1.5f, 0);

				//rotation
				myBar.transform.rotation = Quaternion.Euler (new Vector3 (0.0f, gameObject.transform.eulerAngles.y, 0.0f));

				myBar.GetComponent<MagicBar> ().SetWaitTime (myStatus.WaitTime);

			} else if (mTimeCount >= myStatus.WaitTime && mAttackMotionNum == (int)AttackStutasNum.eAttackStart) {

				for (int i = 0; i < targetPosition.Count; i++) {
					magi [i].Attack ();
				}

				//manage animator
				mAttackMotionNum = (int)AttackStutasNum.eAttack;
				mAnima.SetInteger (mAttackKey, mAttackMotionNum);

				//play se attack
				audioSource.Play ();

				//timer initialized
				mTimeCount = 0;

				//magic circle destroy
				mySquare.SetActive(false);
				Destroy (myBar);

			} else if (mTimeCount >= myStatus.IntervalTime / 2 && mAttackMotionNum == (int)AttackStutasNum.eAttack) {
				//manage animator status
				mAttackMotionNum = (int)AttackStutasNum.eWait;
				mAnima.SetInteger (mAttackKey, mAttackMotionNum);

				//attack active initialized
				isAttack = false;

				// Hides and resets every Magic so the next attack starts fresh.
				for (int i = 0; i < magiObject.Count; i++) {
					magiObject [i].SetActive (false);
					magi [i].Init ();
				}
			}
		}
	}

	public void SetData(RangeMagicianData data) {

		//datas
		myStatus = data;

		//initialized funtion
		Init ();

		//rotation change
		CharaRotation (myStatus.Direction);
	}
}
