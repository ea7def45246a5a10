/*
 * On start, finds the object named CameraController and sets its position to cameraPos and
 * rotation to cameraRot, replacing any Inspector value of cameraObj.
 */
using UnityEngine;

public class ViewCamera : MonoBehaviour {
    public GameObject cameraObj;
    public Vector3    cameraPos;
    public Vector3    cameraRot;

    // Use this for initialization
    void Start () {
        cameraObj = GameObject.Find("CameraController");
        cameraObj.transform.position = cameraPos;
        cameraObj.transform.eulerAngles = cameraRot;
    }
}
