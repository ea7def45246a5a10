/*
 * Drives an archer enemy. Once the player is within SearchRange spaces along z, a timer moves the
 * animator from wait to attack-start. It then fires FireNumber projectiles spaced by
 * FierIntervalTime, and after half of IntervalTime it returns to wait. Projectiles are pooled in
 * two parallel lists, and a slot is freed when SetIsArrowActive is called with its index. SetData
 * supplies myStatus and runs the base Init, which assigns audioSource, so SetData has to run
 * before Start and Update.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Bowman : EnemyContoroller {

	//how much fire
	int fireCounter;

	//to can fire?
	bool isFire;

	//can attack?
	bool isAttack;

	//target transform
	private Transform player;

	private BowmanData myStatus;

	List<GameObject> arrow = new List<GameObject>();

	List<bool> isArrowActive = new List<bool>();

	// Use this for initialization
	void Start () {

		//find player Transform
		player = GameObject.Find ("Player").transform;

		SetInitInterval ();

		//play se
		audioSource.clip = SE;
		audioSource.volume = EvvaRio.Player.GetPlayer().GetSoundVolume();
	}
	
	// Update is called once per frame
	void Update () {

		//find player
		if (player == null) {
			player = GameObject.Find ("Player").transform;
		}

		//distance calculation
		if (Math.Abs (player.position.z - transform.position.z) <= Common.spaceSize * myStatus.SearchRange) {
			isAttack = true;
		}
		//is attack
		if (isAttack && !gc.GetIsPause()) {
			mTimeCount += Time.deltaTime;
			// Moves from eWait to eAttackStart after IntervalTime, and restarts the timer so
			// WaitTime is measured from here.
			if (mTimeCount >= myStatus.IntervalTime && mAttackMotionNum == (int)AttackStutasNum.eWait) {
				//managing animator state
				mAttackMotionNum = (int)AttackStutasNum.eAttackStart;
				mAnima.SetInteger (mAttackKey, mAttackMotionNum);

				//initialized
				mTimeCount = 0;
			} else if (mTimeCount >= myStatus.WaitTime && mAttackMotionNum == (int)AttackStutasNum.eAttackStart) {
				isFire = true;
			} else if (mTimeCount >= myStatus.IntervalTime / 2 && mAttackMotionNum == (int)AttackStutasNum.eAttack) {
				//managing animator state
				mAttackMotionNum = (int)AttackStutasNum.eWait;
				mAnima.SetInteger (mAttackKey, mAttackMotionNum);
			}

			// Each shot resets mTimeCount, so shots within a volley are FierIntervalTime apart.
			if (mTimeCount >= myStatus.FierIntervalTime && isFire) {
				fireCounter++;

				// With FireNumber 3, the third shot switches the state to eAttack and clears the
				// counter, which ends the volley.
				if (fireCounter == myStatus.FireNumber) {
					//managing animator state
					mAttackMotionNum = (int)AttackStutasNum.eAttack;
					fireCounter = 0;
					isFire = false;
				}

				//animator
				mAnima.SetInteger (mAttackKey, mAttackMotionNum);

				bool isFind = false;
				int count = 0;

				// Picks the lowest index whose arrow is inactive; if none is free, a new arrow is
				// created below.
				for (int i = 0; i < isArrowActive.Count; i++) {
					if (!isArrowActive[i]) {
						isFind = true;
						count = i;
						break;
					}

				}
					
				if (isFind) {
					//activate object
					arrow [count].SetActive (true);

					isArrowActive [count] = true;

					int temDirection = 0;

					// Right gives +1, left gives -1 and any other direction gives 0, so the arrow
					// spawns one space to the side and half a space up.
					if (myStatus.Direction == Common.directionRight) {
						temDirection = 1;
					} else if (myStatus.Direction == Common.directionLeft) {
						temDirection = -1;
					} 

					//position manager
					arrow [count].transform.position = new Vector3 (transform.position.x + Common.spaceSize * temDirection, transform.position.y + Common.spaceSize / 2, transform.position.z);

				} else {
					//instantiate object
					GameObject newArrow = Instantiate (attackObject);
					newArrow.transform.parent = gameObject.transform;

					AttackObjectController attackObjectController = newArrow.GetComponent<AttackObjectController> ();


					attackObjectController.SetAttackEffect (attackEffect);

					attackObjectController.SetAttackSpeed (myStatus.Speed);

					//position decision
					int temDirection = 0;
					if (myStatus.Direction == Common.directionRight) {
						temDirection = 1;
					} else if (myStatus.Direction == Common.directionLeft) {
						temDirection = -1;
					} 	

					attackObjectController.SetMoveDirection (temDirection);

					newArrow.transform.position = new Vector3 (transform.position.x + Common.spaceSize * temDirection, transform.position.y + Common.spaceSize / 2, transform.position.z);
					// arrow.Count is read before the Add below, so the index matches this arrow's
					// slot in both lists.
					attackObjectController.SetIndex (arrow.Count);

					attackObjectController.SetParent (this);

					attackObjectController.Attack ();



					//add list
					arrow.Add (newArrow);
					isArrowActive.Add (true);
				}

				//initialized
				mTimeCount = 0;

				//play SE
				audioSource.clip = SE;
				audioSource.volume = EvvaRio.Player.GetPlayer().GetSoundVolume();
				audioSource.Play ();

				// Cleared after every shot; the range check at the top sets it again next frame
				// only while the player stays in range, otherwise the timer stops.
				isAttack = false;
			}
		}
			
	}

	public void SetIsArrowActive(bool isActive, int index) {
		// Indexes past the end are only logged and leave the list unchanged.
		if (index < isArrowActive.Count) {
			isArrowActive [index] = isActive;
		} else {
			Debug.LogError ("not find index");
		}
	}

	public void SetData(BowmanData data) {

		//存在しないなら消す
		if (data != null) {

			//datas
			myStatus = data;

			//initialized funtion
			Init ();

			//rotation change
			CharaRotation (myStatus.Direction);

			// Starts the timer partway into the first interval; with IntervalTime 4 and
			// coefficient 0.3, the first attack comes after 2.8 seconds.
			mTimeCount += myStatus.IntervalTime * initIntervalCoefficient;

			Debug.Log ("init mTimeCount = " + mTimeCount);

		} else {

			//prefab is destroyed
			Destroy (this.gameObject);
		}
	}
}
