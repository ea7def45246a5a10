/*
 * Spawns a copy of the given prefab under this object; a character is also turned 180 degrees and
 * starts its Jump animation at motionSpeed.
 */
using UnityEngine;

public class GachaItem : MonoBehaviour {
    public float motionSpeed = 0.5f;

    public void SetObject(GameObject item,bool isChara=false)
    {
        GameObject createdItem=Instantiate(item);
        createdItem.transform.SetParent(transform, false);
        createdItem.transform.position = transform.position;

        //キャラだったらAnimatorかける
        if (isChara==true)
        {
            createdItem.transform.rotation = Quaternion.Euler(0, 180, 0);
            Animator anima=createdItem.GetComponent<Animator>();
            int jumpId=Animator.StringToHash("Jump");
            anima.speed = motionSpeed;             
            anima.SetBool(jumpId, true);
        }
    }
}
