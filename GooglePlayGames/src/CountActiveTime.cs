/*
 * Deactivates the object once it has been active for destoyTime seconds, resetting the timer for
 * reuse.
 */
using UnityEngine;

public class CountActiveTime : MonoBehaviour {
    public float destoyTime = 1.5f;

    private float countTime;

	// Update is called once per frame
	void Update () {
        countTime += Time.deltaTime;

        if (countTime >= destoyTime)
        {            
            countTime = 0;
            gameObject.SetActive(false);
        }
	}
}
