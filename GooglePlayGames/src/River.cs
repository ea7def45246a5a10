/*
 * Kills the player while they stay in this trigger with no scaffolding contact and while they are
 * not moving. The drop-into-river call runs at most once per River object.
 */
using UnityEngine;

public class River : MonoBehaviour {

    bool isDie = false;

    void OnTriggerStay(Collider collision)
    {
        if(collision.tag == "Player")
        {
			PlayerController player = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
            if (player.GetContactCounter() <=0&&!player.GetIsMove() ) 
			{
				player.SendMessage ("Die",2);
                if(!player.GetIsActive()&&!isDie)
                {
                    player.DropDownRiver();
                    isDie = true;
                }
			}
        }
    }
}
