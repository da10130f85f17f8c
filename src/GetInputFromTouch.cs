/*
 * When active is set, copies the virtual button A and the stick into Movement each frame;
 * otherwise Start disables the component, so Update never runs.
 */
using UnityEngine;

public class GetInputFromTouch : MonoBehaviour {
	public Movement mv;
	public bool active = false;
	public bool ataqPressed = false;
	public Vector2 axis;
	
	// Use this for initialization
	void Start () {
		if(active){
			mv = gameObject.GetComponent<Movement>();	
			mv.useTouch = true;
		}
		else{
			enabled = false;	
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		// The button lookup has no null check, so the scene needs one registered as A; the stick
		// is optional.
		VCButtonBase button = VCButtonBase.GetInstance("A");
		if (button.Pressed)
		{
			ataqPressed = true;
			mv.canAtaqWithKey = true;
		}
		else
		{
			ataqPressed = false;
			mv.canAtaqWithKey = false;
		}
		
		VCAnalogJoystickBase stick = VCAnalogJoystickBase.GetInstance("stick");
		
		if(stick != null){
			axis.x = stick.AxisX;
			axis.y = stick.AxisY;
			mv.touchAxis.x = axis.x;
			mv.touchAxis.y = axis.y;
		}
		
	}
	
	

	
}
