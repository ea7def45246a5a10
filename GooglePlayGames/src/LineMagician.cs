using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Magician whose attack goes off a short time after the wait ends, with a warning effect shown
/// before the release.
/// </summary>
public class LineMagician : EnemyContoroller {

	/*****************
	　mode
	*****************/

	//magic square
	public GameObject magicSquare;

	//attack timer
	public GameObject magicBar;

	//magic waning
	public GameObject warningEffect;


	/*****************
	　declaration
	*****************/
	//player transform
	private Transform player;	

	//magic circle
	private GameObject mySquare;

	//attack timer
	private GameObject myBar;

	//warning effect
	private GameObject leakedMagic;

	//is attack?
	private bool isAttack;

	//is counting time lag?
	private bool isAttackTimeLagCount;

	//status
	private LineMagicianData myStatus;

	//time lag couter
	private float timeLagCount;

	// Warning start time
	public float warningStartTime = 1.0f;

	// time lag of Attack
	public float attackTimeLag = 0.2f;		

	/// <summary>
	/// Pool of line projectiles; each one's index is the index passed to SetIsArrowActive.
	/// </summary>
	List<GameObject> magicObject = new List<GameObject> ();

	List<bool> isMagicActive = new List<bool> ();



	/*****************
	　function
	*****************/
	// Use this for initialization
	void Start () {
	
		//find player transform
		player = GameObject.Find ("Player").transform;

		//initial interval calculation
		SetInitInterval ();

		//instantiate warning effect
		leakedMagic = Instantiate (warningEffect);
		// The warning is created once and only toggled on and off afterwards.
		leakedMagic.transform.SetParent (transform, false);
		leakedMagic.transform.position = transform.position;
		leakedMagic.SetActive (false);

		//set audio
		audioSource.clip = SE;
		audioSource.volume = EvvaRio.Player.GetPlayer().GetSoundVolume();
	}
	
	// Update is called once per frame
	void Update () {

		//find player transform when the player transform does not exist
		if (player == null) {
			player = GameObject.Find ("Player").transform;
		}

		//distance calculation
		if (Math.Abs (player.position.z - transform.position.z) <= Common.spaceSize * myStatus.SearchRange) {
			isAttack = true;
		}

		//is attack?
		if (isAttack && !gc.GetIsPause()) {
			
			//計測スタート
			if (!isAttackTimeLagCount) {
				// While the time lag runs, mTimeCount is frozen and only timeLagCount advances.
				mTimeCount += Time.deltaTime;
			} else {
				timeLagCount += Time.deltaTime;
			}



			// The warning turns on warningStartTime seconds before WaitTime. Example: for a
			// WaitTime of 3 and a warningStartTime of 1, it shows from 2s.
			if (mAttackMotionNum == (int)AttackStutasNum.eAttackStart && mTimeCount >= myStatus.WaitTime - warningStartTime) {
				leakedMagic.SetActive (true);
			}


			//attack read mode
			if (mTimeCount >= myStatus.IntervalTime && mAttackMotionNum == (int)AttackStutasNum.eWait) {
				
				//manage animator
				mAttackMotionNum = (int)AttackStutasNum.eAttackStart;				
				mAnima.SetInteger (mAttackKey, mAttackMotionNum);

				//検出時間初期化
				mTimeCount = 0;

				//magic square instantiate
				if (mySquare) {
					mySquare.SetActive (true);

				} else {
					mySquare = Instantiate (magicSquare);
					mySquare.transform.parent = gameObject.transform;
					mySquare.transform.position = gameObject.transform.position;
				}

				//timer instantiate
				myBar = Instantiate (magicBar);				
				myBar.transform.SetParent (transform, false);
				myBar.transform.position = transform.position + new Vector3 (0, 1.5f, 0);

				//rotation
				myBar.transform.rotation = Quaternion.Euler (new Vector3 (0.0f, gameObject.transform.eulerAngles.y, 0.0f));

				myBar.GetComponent<MagicBar> ().SetWaitTime (myStatus.WaitTime);

			} else if (mTimeCount >= myStatus.WaitTime && mAttackMotionNum == (int)AttackStutasNum.eAttackStart) {

				//start time lag count
				isAttackTimeLagCount = true;

				//manage animator
				mAttackMotionNum = (int)AttackStutasNum.eAttack;
				mAnima.SetInteger (mAttackKey, mAttackMotionNum);

			} else if (mTimeCount >= myStatus.IntervalTime && mAttackMotionNum == (int)AttackStutasNum.eAttack && !isAttackTimeLagCount) {
				//manage animator status
				mAttackMotionNum = (int)AttackStutasNum.eWait;
				mAnima.SetInteger (mAttackKey, mAttackMotionNum);

				//attack active initialized
				isAttack = false;
			}

			// Runs exactly once per attack, because timeLagCount is reset inside it.
			if (timeLagCount >= attackTimeLag) {				
				//initialized
				isAttackTimeLagCount = false;
				timeLagCount = 0;
				// The reset is the start of the post-attack timing for the eAttack branch above.
				mTimeCount = 0;

				//magic circle destroy
				Destroy (mySquare, 0.5f);

				//timer destroy
				Destroy (myBar);

				//object destroy
				leakedMagic.SetActive (false);

				int direction = 0;
				//set object position right
				if (myStatus.Direction == Common.directionRight) {
					direction = 1;
				}
				//set object position left
				else if (myStatus.Direction == Common.directionLeft) {
					direction = -1;
				}

				// Cleared when a pooled projectile is reused.
				bool needsNewObject = true;
				for (int i = 0; i < isMagicActive.Count; i++) {
					if (!isMagicActive [i]) {

						needsNewObject = false;						

						//set object active
						magicObject [i].SetActive (true);
						isMagicActive [i] = true;

						//set instantiate object position						
						magicObject [i].transform.position = new Vector3 (transform.position.x + Common.spaceSize * direction, transform.position.y + Common.spaceSize / 2, transform.position.z);

						break;
					} 
				} 


				if (needsNewObject) {

					//instantiate object
					GameObject newMagic = Instantiate (attackObject);
					newMagic.transform.parent = gameObject.transform;

					LineMagic lineMagic = newMagic.GetComponent<LineMagic> ();

					lineMagic.SetAttackEffect (attackEffect);					
					lineMagic.SetAttackSpeed (myStatus.Speed);									
					lineMagic.SetMoveDirection (direction);										
					newMagic.transform.position = new Vector3(transform.position.x + Common.spaceSize * direction, transform.position.y + Common.spaceSize / 2, transform.position.z);

					// The index is the list count before Add, matching the slot it takes.
					lineMagic.SetIndex (magicObject.Count);
					lineMagic.SetParent (this);
					lineMagic.Attack ();

					//add list					
					magicObject.Add (newMagic);					
					isMagicActive.Add (true);
				}

				//play SE attack
				audioSource.volume = EvvaRio.Player.GetPlayer().GetSoundVolume();
				audioSource.clip = SE;
				audioSource.Play ();
			}
		}
	}

	public void SetIsArrowActive(bool isActive, int index) {
		// Negative indexes are not checked.
		if (index < isMagicActive.Count) {
			isMagicActive [index] = isActive;
		} else {
			Debug.LogError ("not find index");
		}
	}

	public void SetData(LineMagicianData data) {

		//status
		myStatus = data;

		//initialized funtion
		Init ();

		//rotation change
		CharaRotation (myStatus.Direction);

		//timer initial
		mTimeCount += myStatus.IntervalTime * initIntervalCoefficient;

	}
}
