// Stand-in for the Oculus Utilities for Unity (OVRInput, OVRManager, OVRCameraRig): the controller
// buttons are pressed by the host, the platform menus are printed as the headset would show them,
// and the camera rig is an object whose centre eye the host turns to look at things.
using System.Collections.Generic;
using UnityEngine;

public static class OVRInput
{
	public enum RawButton
	{
		DpadUp,
		DpadDown,
		DpadLeft,
		DpadRight,
		Start
	}

	public enum Controller
	{
		Active
	}

	internal static readonly Dictionary<RawButton, int> s_down = new Dictionary<RawButton, int>();

	/// <summary>
	/// The host presses a button: GetDown answers true in the next frame.
	/// </summary>
	public static void Press(RawButton button)
	{
		s_down[button] = Time.s_frame + 1;
	}

	public static bool GetDown(RawButton button, Controller controllerMask)
	{
		int frame;
		return s_down.TryGetValue(button, out frame) && frame == Time.s_frame;
	}
}

public class OVRManager : MonoBehaviour
{
	internal static int s_menuFrame = -1;

	/// <summary>
	/// Opens the global menu; asked again in the very next frame, it is still open.
	/// </summary>
	public static void PlatformUIGlobalMenu()
	{
		if (s_menuFrame != Time.s_frame - 1)
		{
			Engine.Print("[headset] global menu opens");
		}
		s_menuFrame = Time.s_frame;
	}

	public static void PlatformUIConfirmQuit()
	{
		Engine.Print("[headset] confirm quit?");
	}
}

public class OVRCameraRig : MonoBehaviour
{
	public Transform centerEyeAnchor;

	void Awake()
	{
		centerEyeAnchor = new GameObject("CenterEyeAnchor").transform;
		centerEyeAnchor.SetParent(transform, false);
	}
}
