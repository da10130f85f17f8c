/*
 * Steers the crosshair along its own forward and right axes while canMove is set. Input comes from
 * the "stick" virtual joystick when isTouch, else the Horizontal and Vertical axes. Each step is
 * speed × deltaTime and is taken only if it keeps the crosshair closer to area's centre than
 * area's x scale, so localScale.x works as a radius. Start moves area to the crosshair's height so
 * both begin level.
 */
using UnityEngine;

public class MoveableCrosshair : MonoBehaviour
{
    /// <summary>
    /// aHorizontal and aVertical hold keyboard axes; distance holds the distance to area's centre
    /// after each frame.
    /// </summary>
    public float speed, aHorizontal, aVertical, distance;
    public GameObject area;

    public bool canMove = false;

    public Vector3 startPos;

    public VCAnalogJoystickBase joy;

    public bool isTouch = true;

    void Start()
    {
        startPos = transform.position;

        area.transform.position = new Vector3(area.transform.position.x, transform.position.y, area.transform.position.z);
    }

    void Update()
    {
        if(!canMove)
        {
            gameObject.renderer.enabled = false;
            // Hides the crosshair and skips all movement while aiming is off.
            return;
        }

        gameObject.renderer.enabled = true;

        if(!isTouch)
        {
            aHorizontal = Input.GetAxis("Horizontal");
            aVertical = Input.GetAxis("Vertical");
        }
        else
        {
            // Fetched by name every frame before use.
            joy = VCAnalogJoystickBase.GetInstance("stick");   
        }

        if(isTouch)
        {
            // Only each axis's sign counts, so step length ignores stick deflection. With speed 4
            // at 60 fps a step is about 0.067 units, and a diagonal push steps on both axes in one
            // frame.
            if(joy.AxisY > 0)
            {
                // The step is tested before moving and dropped whole. With localScale.x 5 and the
                // crosshair 4.95 from centre, an outward 0.067 step would reach about 5.02, so it
                // stays put.
                if(Vector3.Distance(transform.position + transform.forward * Time.deltaTime * speed, area.transform.position) < area.transform.localScale.x)
                {
                    transform.position += transform.forward * Time.deltaTime * speed;
                }
            }

            if(joy.AxisY < 0)
            {
                if(Vector3.Distance(transform.position - transform.forward * Time.deltaTime * speed, area.transform.position) < area.transform.localScale.x)
                {
                    transform.position -= transform.forward * Time.deltaTime * speed;
                }
            }

            if(joy.AxisX > 0)
            {
                if(Vector3.Distance(transform.position + transform.right * Time.deltaTime * speed, area.transform.position) < area.transform.localScale.x)
                {
                    transform.position += transform.right * Time.deltaTime * speed;
                }
            }

            if(joy.AxisX < 0)
            {
                if(Vector3.Distance(transform.position - transform.right * Time.deltaTime * speed, area.transform.position) < area.transform.localScale.x)
                {
                    transform.position -= transform.right * Time.deltaTime * speed;
                }
            }
        }
        else // usando keyboard
        {
            // Same bounded stepping as the touch branch, driven by the keyboard axes.
            if(aVertical > 0)
            {
                if(Vector3.Distance(transform.position + transform.forward * Time.deltaTime * speed, area.transform.position) < area.transform.localScale.x)
                {
                    transform.position += transform.forward * Time.deltaTime * speed;
                }
            }

            if(aVertical < 0)
            {
                if(Vector3.Distance(transform.position - transform.forward * Time.deltaTime * speed, area.transform.position) < area.transform.localScale.x)
                {
                    transform.position -= transform.forward * Time.deltaTime * speed;
                }
            }

            if(aHorizontal > 0)
            {
                if(Vector3.Distance(transform.position + transform.right * Time.deltaTime * speed, area.transform.position) < area.transform.localScale.x)
                {
                    transform.position += transform.right * Time.deltaTime * speed;
                }
            }

            if(aHorizontal < 0)
            {
                if(Vector3.Distance(transform.position - transform.right * Time.deltaTime * speed, area.transform.position) < area.transform.localScale.x)
                {
                    transform.position -= transform.right * Time.deltaTime * speed;
                }
            }
        }

        // Recorded after movement for inspection; it doesn't feed back into the steps.
        distance = Vector3.Distance(transform.position, area.transform.position);
    }
}
