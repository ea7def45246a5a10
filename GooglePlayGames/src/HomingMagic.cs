/*
 * Drives a pooled homing projectile owned by a HomingMagician. Attack attaches the first effect,
 * turns toward the object named Player and passes limitTime to it through SetTargetTime. While the
 * game is unpaused, Update steers and moves it on the x/z plane, homing only until limitTime.
 * Leaving the ±destoryPosX band returns it to its parent and frees its index, while touching the
 * Player destroys it.
 */
using UnityEngine;

public class HomingMagic : MonoBehaviour {
	private float speed;
	private float rotSpeed;
	private float limitTime;
	private float nowTime;
	private float destoryPosX;
	private Transform target;
	private int moveDirection;
	private GameObject attackEffect;
	private GameObject attackEffect02;
	private HomingMagician parentClass;
	private int index;
	private Vector3 move;
	private GameObject mAttackObject;
	private PlayerController player;
	private GameContoroller gc;

	void Start(){
		player = GameObject.Find ("Player").GetComponent<PlayerController> ();
		target = GameObject.Find ("Player").transform;
		gc = GameObject.Find("GameController").GetComponentInChildren<GameContoroller>();
		AudioSource attackSePre = this.gameObject.GetComponent<AudioSource>();
		attackSePre.volume = EvvaRio.Player.GetPlayer().GetSoundVolume();
	}

	public void Attack(){
		// Looks the player up again only when a reference is missing, which covers an Attack call
		// made before Start has run; if one is still missing, the projectile destroys itself.
		GameObject playerObject = (player == null || target == null) ? GameObject.Find ("Player") : null;
		if(playerObject != null){
			player = playerObject.GetComponent<PlayerController> ();
			target = playerObject.transform;
		}
		if (player != null && target != null) {
			mAttackObject = Instantiate (attackEffect);
			mAttackObject.transform.parent = this.transform;
			mAttackObject.transform.position = transform.position;
			float dir_y = 0f;
			if (moveDirection >= 1) {
				dir_y = 180;
			} else {
				dir_y = 0;
			}
			mAttackObject.transform.rotation = Quaternion.Euler (0, dir_y, 0);
			transform.rotation = Quaternion.LookRotation (target.position - transform.position);
			player.SetTargetTime(limitTime);
		}else{
			Destroy(this.gameObject);
		}
	}

	void Update(){
		if (gc.GetIsPause () == false) {
			nowTime += Time.deltaTime;
			// With no target the timer keeps running but the projectile no longer moves.
			if (target == null) {
				return;
			}
			if (nowTime < limitTime) {
				//Get target vector
				Vector3 Tar = target.position - this.transform.position;

				//Caluclate angles
				Vector3 Mine = this.transform.TransformDirection (Vector3.forward);
				float Angle = Vector3.Angle (Mine, Tar);
				float RotAngles = rotSpeed * Time.deltaTime;
				Quaternion Look = Quaternion.LookRotation (Tar);
				// Turns at most rotSpeed degrees per second. For example, rotSpeed 90 at 0.02 s
				// allows 1.8 degrees, so a 36 degree gap gives Rate 0.05 and Slerp covers 1.8
				// degrees of it; a smaller gap snaps straight onto the target.
				if (Angle <= RotAngles) {
					transform.rotation = Look;
				} else {
					float Rate = RotAngles / Angle;
					transform.rotation = Quaternion.Slerp (this.transform.rotation, Look, Rate);
				}

				//Move forward
				move = this.transform.TransformDirection (Vector3.forward) * speed * Time.deltaTime;
			}
			// After limitTime, move is no longer recomputed, so the projectile keeps its last
			// heading and speed; the y part is dropped so it holds its height.
			this.transform.position += new Vector3 (move.x, 0, move.z);
			if (nowTime > limitTime) {
				Destroy(mAttackObject);
				mAttackObject = Instantiate (attackEffect02);
				mAttackObject.transform.parent = this.transform;
				mAttackObject.transform.position = transform.position;
			}

			// With destoryPosX 15 it stays live only while x is within -15 to 15.
			if (gameObject.transform.position.x > destoryPosX || 
				gameObject.transform.position.x < destoryPosX * -1) {
				InitMagic ();
			}
		}
	}
		

	/// <summary>
	/// Raises the trigger enter event. (obj to obj)
	/// </summary>
	/// <param name="collision">Collision.</param>
	void OnTriggerEnter(Collider collision){
		if (collision.tag == "Player") {
			Destroy(gameObject);
		}
	}
	/// <summary>
	/// Returns the projectile to the pool: it attaches a fresh first effect, sits 0.5 above its
	/// parent, and clears nowTime so the next use homes again.
	/// </summary>
	void InitMagic(){
		Destroy(mAttackObject);
		mAttackObject = Instantiate (attackEffect);
		mAttackObject.transform.parent = this.transform;
		mAttackObject.transform.position = transform.position;

		gameObject.transform.position = 
			gameObject.transform.parent.position;
		gameObject.transform.position += 
			new Vector3 (0, 0.5f, 0);
		parentClass.SetIsMagicActive (false, index);
		gameObject.SetActive (false);
		nowTime = 0;
	}

	public void SetSpeed(float speed){
		this.speed = speed;
	}

	public void SetRotSpeed(float rotSpeed){
		this.rotSpeed = rotSpeed;
	}

	public void SetMoveDirection(int dir){
		moveDirection = dir;
	}

	public void SetAttackEffect(GameObject obj){
		attackEffect = obj;
	}

	public void SetAttackEffect02(GameObject obj){
		attackEffect02 = obj;
	}

	public void SetLimitTime(float time){
		limitTime = time;
	}

	public void SetParent(HomingMagician parent){
		parentClass = parent;
	}

	public void SetIndex(int num){
		index = num;
	}

	public void SetDestoryPos(float pos){
		destoryPosX = pos;
	}
}
