/*
 * Moves a pooled projectile along x for a LineMagician and resets it when it hits a block that
 * cannot be passed through, after the setters configure it and Attack attaches its effect. It also
 * keeps the PlayerController of a collider named Player and calls RemoveLineMagi on it at the next
 * trigger this object receives.
 */
using UnityEngine;

public class LineMagic : MonoBehaviour {

	private float attackSpeed;
	private string fileName;
	private int moveDirection;
	private GameObject attackEffect;
	private GameObject mAttackObject;
	private AudioClip hitSe;
	private int index;
	private LineMagician parentClass;
	private AudioSource audioSource;
	private PlayerController player;
	private GameContoroller gc;
	private bool isActive = true;


	// Use this for initialization
	void Awake()
	{

	}

	void Start()  {
		gc = GameObject.Find("GameController").GetComponentInChildren<GameContoroller>();
	}


	void Update ()  {
		if (isActive && gc.GetIsPause() == false) {
			// Moves attackSpeed times moveDirection units per second along x; with a direction of
			// 0 it stays in place.
			float speed = attackSpeed * moveDirection;
			transform.position += new Vector3 (speed * Time.deltaTime, 0, 0);
		}
	}
		
	public void Attack(){
		mAttackObject = Instantiate (attackEffect);
		mAttackObject.transform.parent = this.transform;
		mAttackObject.transform.position = transform.position;
		float dir_y = 0f;
		if (moveDirection >= 1) {
			dir_y = 180;
		} else {
			dir_y = 0;
		}
		mAttackObject.transform.rotation = Quaternion.Euler(0, dir_y, 0);
	}

	/// <summary>
	/// Raises the trigger enter event. (obj to obj)
	/// </summary>
	/// <param name="collision">Collision.</param>
	void OnTriggerEnter(Collider collision){
		BlockController bc = collision.GetComponent<BlockController> ();
		if (bc && bc.GetIsPenetration () == false) {
			gameObject.transform.position = 
				gameObject.transform.parent.position;
			gameObject.transform.position += 
				new Vector3 (0, 0.5f, 0);
			parentClass.SetIsArrowActive (false, index);
			gameObject.SetActive (false);
		}
		// Any trigger, including the block hit above, first releases a player kept from an earlier
		// trigger, so entering the player again stores it afresh afterward.
		if(player != null){
			player.RemoveLineMagi();
			player = null;
		}
		if(collision.name == "Player"){
			player = collision.GetComponentInChildren<PlayerController>();
		}
	}

	public void SetAttackSpeed(float speed){
		attackSpeed = speed;
	}

	public void SetMoveDirection(int dir){
		moveDirection = dir;
	}

	public void SetAttackEffect(GameObject obj){
		attackEffect = obj;
	}

	public void SetIndex(int num){
		index = num;
	}

	public void SetParent(LineMagician parent){
		parentClass = parent;
	}
}
