using UnityEngine;

/// <summary>
/// On an attack (arrow, slash, magic, the reaper, wind): the player it reaches dies by deathType.
/// </summary>
public class AttackHit : MonoBehaviour
{
    public int deathType;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            other.SendMessage("Die", deathType);
        }
    }
}
