/*
 * Points this object's Canvas at the scene's Main Camera once it starts.
 */
using UnityEngine;

public class BgCanvas : MonoBehaviour {

	void Start () {

		Camera cam = GameObject.Find ("Main Camera").GetComponent<Camera> ();

		Canvas canvas = GetComponent<Canvas> ();

		canvas.worldCamera = cam;

	}

	void Update () {
		
	}
}
