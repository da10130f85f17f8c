/*
 * Moves the CharacterController with the touch joystick named "stick", relative to the main
 * camera's facing.
 */
using UnityEngine;

public class Move : MonoBehaviour 
{
	public Vector3 touchAxis;
	private VCAnalogJoystickBase joy;
	private CharacterController cc;
	private float h;
	private float v;
	// Use this for initialization
	void Start () 
	{
		cc = GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		joy = VCAnalogJoystickBase.GetInstance("stick");
		touchAxis.x = joy.AxisX;
		touchAxis.y = joy.AxisY;
		
	
		h = touchAxis.x;
		v = touchAxis.y;
		// The input becomes (v,0,-h), is rotated by the camera, then x and z are swapped with one
		// sign flipped; no gravity is applied.
		Vector3 direction = Camera.mainCamera.transform.TransformDirection (new Vector3(v,0,-h));
		cc.Move (new Vector3(-direction.z,0,direction.x)*Time.deltaTime);
	}
}
