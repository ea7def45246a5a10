/*
 * Tracks the player's overlapping scaffolds: entering adds one to the player's contact counter and
 * leaving subtracts one, and River checks that counter before it kills the player.
 */
using UnityEngine;

public class Scaffolding : MonoBehaviour {

    void OnTriggerEnter(Collider collision)
    {
        if (collision.tag == "Player")
        {
            PlayerController player = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
            player.AddContactCounter();
        }
    }

    void OnTriggerExit(Collider collision)
    {
        if (collision.tag == "Player")
        {
            PlayerController player = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
            player.SubContactCounter();
        }
    }
}
