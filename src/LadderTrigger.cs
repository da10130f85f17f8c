/*
 * Detects the tagged player at the ladder and reports entry and exit to parent objects with
 * SendMessageUpwards, where LadderBombo receives them. Exit is sent on OnTriggerExit and also when
 * the player drifts more than 1.5 units away, so both can fire.
 */
using UnityEngine;

public class LadderTrigger : MonoBehaviour
{
    public GameObject player;
    public bool hasplayer;
    public float distance;

    void Update()
    {
        if(hasplayer)
        {
            // Measured only while hasplayer is set. At 1.6 units the player counts as gone, even
            // while still inside the collider.
            distance = Vector3.Distance(player.transform.position,transform.position);
            if(distance > 1.5f)
            {
                hasplayer = false;
                SendMessageUpwards("PlayerExited");
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            // Resets distance so a stale value from the last visit doesn't linger.
            distance = 0;
            player = other.gameObject;
            hasplayer = true;
            SendMessageUpwards("PlayerEntered");
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            hasplayer = false;
            SendMessageUpwards("PlayerExited");
        }
    }
}
