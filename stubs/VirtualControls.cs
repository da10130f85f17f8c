// Stand-in of the touch controls (a virtual joystick and virtual buttons) that the scripts read:
// scripts in the scene found by their name; the host sets their state.
using System.Collections.Generic;
using UnityEngine;

public class VCAnalogJoystickBase : MonoBehaviour
{
	public string vcName = "";
	public float AxisX, AxisY;

	public static VCAnalogJoystickBase GetInstance(string vcName) { return Controls.Find<VCAnalogJoystickBase>(c => c.vcName == vcName); }
}

public class VCButtonBase : MonoBehaviour
{
	public string vcName = "";
	public bool Pressed { get; private set; }
	int pressFrame = -1;
	public bool PressBeganThisFrame { get { return pressFrame == Time.frameCount; } }

	public static VCButtonBase GetInstance(string vcName) { return Controls.Find<VCButtonBase>(c => c.vcName == vcName); }

	// Host side: the finger goes down on the next frame, and stays until Release.
	public void Press() { Pressed = true; pressFrame = Time.frameCount + 1; }
	public void Release() { Pressed = false; }
}

static class Controls
{
	internal static T Find<T>(System.Predicate<T> match) where T : MonoBehaviour
	{
		foreach (GameObject go in Host.Live())
			foreach (T c in go.GetComponents<T>())
				if (c.enabled && match(c)) return c;
		return null;
	}
}
