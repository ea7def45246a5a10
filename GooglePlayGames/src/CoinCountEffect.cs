/*
 * Shows one digit sprite and keeps a fixed rotation: SetRotation stores the angles, and Update
 * snaps back to them if anything turns the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinCountEffect : MonoBehaviour {
    private const int miniNumber = 2;
    public List<Sprite> number;
    public Transform numberObj;

    private Vector3 rotation;
	
	// Update is called once per frame
	void Update () {
        if(rotation != transform.rotation.eulerAngles)
        {
            transform.rotation = Quaternion.Euler(rotation);
        }
	}

    public void SetNumber(int num)
    {
        SpriteRenderer sprite = numberObj.GetComponent<SpriteRenderer>();

        // num indexes the sprite list directly, so it must be in range.
        sprite.sprite = number[num];
    }

    public void SetRotation(Vector3 rot)
    {
        transform.rotation = Quaternion.Euler(rot);
        rotation = rot;
    }
}
