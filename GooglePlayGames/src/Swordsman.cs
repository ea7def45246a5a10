using UnityEngine;

/// <summary>
/// Melee enemy that attacks on a timer regardless of the player's distance, playing the sword
/// collider's animation.
/// </summary>
public class Swordsman : EnemyContoroller {
	
	//status
	private SwordsmanData myStatus;

	private GameObject effect;

	private Animation swordAnima;

	public string colliderName = "SwordCollider";

	// Use this for initialization
	void Start () {
		
		//initial interval calculation
		SetInitInterval ();

		//set audio
		audioSource.clip = SE;
		audioSource.volume = EvvaRio.Player.GetPlayer().GetSoundVolume();

		// Depends on Init having spawned the model as a child named ModelName + "(Clone)", so
		// SetData must run before Start.
		GameObject enemyModel = gameObject.transform.FindChild (enemy.ModelName + "(Clone)").gameObject;
		swordAnima = enemyModel.transform.FindChild (colliderName).GetComponent<Animation> ();
	}

	// Update is called once per frame
	void Update () {


		if (!gc.GetIsPause()) {
			//timer
			mTimeCount += Time.deltaTime;

			//point of actual attack
			if (mTimeCount >= myStatus.IntervalTime && mAttackMotionNum == (int)AttackStutasNum.eWait) {
				//manage animator status
				mAttackMotionNum = (int)AttackStutasNum.eAttackStart;
				mAnima.SetInteger (mAttackKey, mAttackMotionNum);

				//timer initialized
				mTimeCount = 0;

			} else if (mTimeCount >= myStatus.WaitTime && mAttackMotionNum == (int)AttackStutasNum.eAttackStart) {
				//manage animator status
				mAttackMotionNum = (int)AttackStutasNum.eAttack;
				mAnima.SetInteger (mAttackKey, mAttackMotionNum);

				// The effect is instantiated each attack and destroyed when the state returns to
				// wait.
				effect = Instantiate(attackEffect);
				effect.transform.SetParent (transform, false);

				//timer initialized
				mTimeCount = 0;
				audioSource.Play ();
				// The sword animation plays only during the attack and is stopped together with
				// the effect.
				swordAnima.Play ();

			} else if (mTimeCount >= myStatus.IntervalTime / 2 && mAttackMotionNum == (int)AttackStutasNum.eAttack) {
				//manage animator status
				mAttackMotionNum = (int)AttackStutasNum.eWait;
				mAnima.SetInteger (mAttackKey, mAttackMotionNum);

				Destroy (effect);

				swordAnima.Stop ();
			}
		}
	}

	//set data
	public void SetData(SwordsmanData data) {

		//datas
		myStatus = data;

		//initialized funtion
		Init ();

		mTimeCount += myStatus.IntervalTime * initIntervalCoefficient;

	}
}
