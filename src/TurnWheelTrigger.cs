/*
 * Detects the tagged player in one of the wheel's areas and reports entry, with the area's number,
 * and exit to the TurnWheel above with SendMessageUpwards; the wheel places the player at that Pos.
 */
using UnityEngine;

public class TurnWheelTrigger : MonoBehaviour
{
    public int area;

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            SendMessageUpwards("SetPlayerEntered", area);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            SendMessageUpwards("SetPlayerExited");
        }
    }
}
