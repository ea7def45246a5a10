/*
 * Moves a pooled projectile along x for a Bowman and returns it to its owner when it hits a block
 * that cannot be passed through. The owner calls the setters, then Attack, which attaches the
 * effect; Update moves it on each unpaused frame. OnTriggerEnter puts it back above its parent,
 * reports its index as free through SetIsArrowActive and deactivates it.
 */
using UnityEngine;

public class AttackObjectController : MonoBehaviour {

	private float attackSpeed;
	private string fileName;
	private int moveDirection;
	private GameObject attackEffect;
	private GameObject mAttackObject;
	private int index;
	private Bowman parentClass;
	private GameContoroller gc;
	private Animation anima;
	private bool isActive = true;

	// Use this for initialization
	void Awake()
	{

	}

	void Start()  {
		gc = GameObject.Find("GameController").GetComponentInChildren<GameContoroller>();
		anima = GetComponentInChildren<Animation>();
	}


	void Update ()  {
		if (isActive && gc.GetIsPause() == false) {
		if(!anima.isPlaying){
			anima.Play();
		}
			// The sign of the direction sets the heading: speed 5 with direction -1 moves 5 units
			// per second toward negative x, and a direction of 0 leaves it in place.
			float speed = attackSpeed * moveDirection;
			transform.position += new Vector3 (speed * Time.deltaTime, 0, 0);
		}
		if(gc.GetIsPause()){
			anima.Stop();
		}
	}
		
	public void Attack(){
		mAttackObject = Instantiate (attackEffect);
		mAttackObject.transform.parent = this.transform;
		mAttackObject.transform.position = transform.position;
		float dir_y = 0f;
		// Any positive direction turns the effect 180 degrees around y; zero or negative keeps 0.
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

	public void SetParent(Bowman parent){
		parentClass = parent;
	}
}
