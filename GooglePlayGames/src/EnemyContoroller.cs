/*
 * Shared base for enemy behaviours, holding the attack timer, animator key and state, audio source
 * and game controller that subclass Update loops read. Init is called from a subclass's SetData.
 * It matches the object's name to an Enemy record, loads and attaches that record's model, and
 * resets the timer and state. It also rolls the random coefficient that subclasses multiply by
 * IntervalTime to offset their first attack.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EnemyContoroller : MonoBehaviour {

	//attack effect
	public GameObject attackEffect;

	//attac object
	public GameObject attackObject;

	//SE
	public AudioClip SE;

	//attack timer
	protected internal float mTimeCount;

	//initial interval coefficient
	protected internal float initIntervalCoefficient;

	//animator
	protected internal Animator mAnima;

	protected internal int mAttackKey;

	/// <summary>
	/// These values are written to the animator's AtkStutas integer; subclasses cycle through
	/// eWait, eAttackStart and eAttack.
	/// </summary>
	public enum AttackStutasNum {

		eWait = 0,

		eAttackStart = 1,

		eAttack = 2,

	}

	protected internal int mAttackMotionNum;

	//audio
	protected internal AudioSource audioSource;

	protected internal GameContoroller gc;

	protected internal Enemy enemy = new Enemy ();

	//initialized functions
	protected internal void Init() {

		List<Enemy> enemyList = Enemy.GetEnemyList ();

		// The name has to contain (Clone), as Instantiate adds; otherwise IndexOf returns -1 and
		// Substring throws.
		string enemyName = transform.name.Substring(0,transform.name.IndexOf("(Clone)"));

		// The first record with a matching name wins; with no match, enemy keeps its default new
		// Enemy().
		foreach (Enemy e in enemyList) {
			if (e.Name == enemyName) {
				enemy = e;
				break;
			}
		}

		//load model
		GameObject modelObj = Instantiate (Resources.Load (Common.characterModelPath + enemy.ModelName)) as GameObject;
		modelObj.transform.SetParent (transform, false);
		modelObj.transform.position = transform.position;

		//initialized
		mTimeCount = 0;

		//get animator
		mAnima = gameObject.transform.GetComponentInChildren<Animator> ();

		mAttackKey = Animator.StringToHash ("AtkStutas");

		mAttackMotionNum = (int)AttackStutasNum.eWait;

		//set audio
		audioSource = gameObject.GetComponent<AudioSource> ();
		audioSource.volume = EvvaRio.Player.GetPlayer().GetSoundVolume();
		audioSource.clip = SE;

		//initialized intterval
		SetInitInterval ();

		//pause
		gc = GameObject.Find ("GameController").GetComponentInChildren<GameContoroller> ();
	}

	//Set initial interval
	protected internal void SetInitInterval () {

		//make random number
		System.Random rnd = new System.Random(EvvaRio.Player.GetPlayer().GetEnemyRandSeed() + (int)Time.time);
		// Seeded from the stored seed plus whole seconds of Time.time; a result of 6 gives 7,
		// which is stored as the next seed and yields a coefficient of 0.7.
		int enemyRandomSeed = rnd.Next(10) + 1;

		//出現番号を保存しておく
		EvvaRio.Player.GetPlayer().SetEnemyRandSeed (enemyRandomSeed);

		initIntervalCoefficient = ((float)enemyRandomSeed) / 10;
	}

	//initialized rotation direction
	protected internal void CharaRotation(string direction) {
		// Right faces 90 degrees, left 270 and down 180; any other string leaves the rotation
		// unchanged.
		if (direction == Common.directionRight) {
			transform.rotation = Quaternion.Euler (0, 90, 0);
		} else if (direction == Common.directionLeft) {
			transform.rotation = Quaternion.Euler (0, 270, 0);
		} else if (direction == Common.directionDown) {
			transform.rotation = Quaternion.Euler (0, 180, 0);
		}
	}


}
