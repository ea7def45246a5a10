using UnityEngine;

/// <summary>
/// Fills a bar's X scale from 0 to about 1 over waitTime seconds, pausing with the game.
/// </summary>
public class MagicBar : MonoBehaviour {

	//gauge
	public Transform bar;

	private float waitTime;

	//GameController
	private GameContoroller gc;

	// Use this for initialization
	void Start () {
		//initialized
		bar.localScale = new Vector3(0,1,1);	
		// The bar starts empty; an Instantiate and SetWaitTime in the same frame run before this
		// Start.
		gc = GameObject.Find ("GameController").GetComponentInChildren<GameContoroller> ();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Growth stops after the scale first passes 1, so it can overshoot by one frame's step.
		if (bar.localScale.x <= 1 && !gc.GetIsPause()) {
			// Example: for a waitTime of 2s at 0.02s per frame, each frame adds 0.01. A waitTime
			// of 0 would divide by zero.
			bar.localScale += new Vector3 (Time.deltaTime / waitTime, 0, 0);
		}
	}

	//set wait time
	public void SetWaitTime(float waitTime) {
		this.waitTime = waitTime;
	}
}
