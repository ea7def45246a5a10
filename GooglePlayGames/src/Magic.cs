/*
 * Runs a timed area spell. Warning shows a marker made from the square prefab. Attack plays the
 * clip, spawns the effect and enables the decision object. Update then counts unpaused seconds and
 * calls Init once limitTime is reached, which hides both objects and destroys the effect.
 */
using UnityEngine;

public class Magic : MonoBehaviour {
	public GameObject decision;
	public string particleName = "IceCircle";

	private GameObject effect;
	private GameObject square;
	private GameObject magicSquare;
	private GameObject decObj;
	private GameObject magiObj;
	private float limitTime;
	private float time;
	private bool isAttack = false;
	private AudioSource audioSource;
	private AudioClip SE;
	private GameContoroller gc;

	// Use this for initialization
	void Start () {
			time = 0;
		GameObject obj = GameObject.Find ("GameController");
		gc = obj.GetComponentInChildren<GameContoroller> ();
	}
		
	// Update is called once per frame
	void Update () {
		if (isAttack && gc.GetIsPause() == false) {
			time += Time.deltaTime;
			if (time >= limitTime) {
				Init ();
			}
		}
	}

	public void SetEffect(GameObject ef){
		effect = ef;
	}

	public void SetLimitTime(float limit){
		limitTime = limit;
	}

	public void SetSquare(GameObject sq){
		square = sq;
	}

	public void SetClip(AudioClip audio){
		SE = audio;
		// Attack plays through this source, so SetClip must run before Attack.
		audioSource = gameObject.GetComponent<AudioSource>();
		audioSource.volume = EvvaRio.Player.GetPlayer().GetSoundVolume();
		audioSource.clip = SE;
	}

	public void Warning(){

		if (magicSquare == null) {
			magicSquare = Instantiate (square);
		}
		magicSquare.SetActive(true);
		magicSquare.transform.parent = this.transform;
		magicSquare.transform.position = transform.position;
	}

	public void Attack(){
		audioSource.Play ();
		magiObj = Instantiate (effect);
		magiObj.transform.parent = this.transform;
		magiObj.transform.position = transform.position;
		// The marker and the decision object are created once and reused on later casts, while
		// each Attack spawns a new effect that Init destroys.
		if (decObj == null) {
			decObj = Instantiate (decision);	
		}
		decObj.SetActive (true);
		decObj.transform.parent = this.transform;
		decObj.transform.position = this.transform.position;
		isAttack = true;
	}

	public void Init(){
		isAttack = false;
		if (magicSquare) {
			magicSquare.SetActive (false);
		}
		// Expects Attack to have run at least once, since decObj is only created there.
		decObj.SetActive (false);
		time = 0;
		Destroy (magiObj);
	}
}
