using UnityEngine;

/// <summary>
/// Sets a fixed world rotation every frame, overriding any parent rotation.
/// </summary>
public class RotationStop : MonoBehaviour {
	public Vector3 rotation = new Vector3(45,0,0);
	// Update is called once per frame
	void Update () {
		transform.rotation = Quaternion.Euler(rotation.x,rotation.y,rotation.z);
	}
}
