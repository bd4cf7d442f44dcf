// Stand-in for the Nibiru controller and keyboard SDK (ControllerAndroid, NibiruControllerManager,
// NibiruKeyBoard): there is no Android controller service here, so controller 1 answers from a state
// that the host sets (keys 1 when up and 0 when pressed, sticks in -1..1), and opening the system
// keyboard is printed as one line.
using UnityEngine;

public static class ControllerAndroid
{
	/// <summary>
	/// Controller 1 as the host sets it: key states by Android key code, the sticks (left x, left y,
	/// right x, right y), the orientation (x, y, z, w), the gesture code, the blink value and the brain
	/// values (signal, attention, mediation).
	/// </summary>
	public static int[] keys;

	public static float[] motion;

	public static float[] quat;

	public static int gesture;

	public static int blink;

	public static int[] brain;

	static ControllerAndroid()
	{
		Reset();
	}

	internal static void Reset()
	{
		keys = new int[256];
		for (int i = 0; i < keys.Length; i++)
		{
			keys[i] = 1;
		}
		motion = new float[4];
		quat = new float[] { 0, 0, 0, 1 };
		gesture = 255;
		blink = 0;
		brain = new int[] { 200, 0, 0 };
	}

	public static void onStart()
	{
		Engine.Print("[nibiru] controller service starts");
	}

	public static void onPause()
	{
		Engine.Print("[nibiru] controller service pauses");
	}

	public static void onStop()
	{
		Engine.Print("[nibiru] controller service stops");
	}

	public static int[] getKeyAction(int controllerId)
	{
		return (int[])keys.Clone();
	}

	public static int getGesture(int controllerId)
	{
		return gesture;
	}

	public static float[] getMotion(int controllerId)
	{
		return (float[])motion.Clone();
	}

	public static float[] getQuat(int controllerId)
	{
		return (float[])quat.Clone();
	}

	public static int getBlink(int controllerId)
	{
		return blink;
	}

	public static int[] getBrain(int controllerId)
	{
		return (int[])brain.Clone();
	}
}

public static class NibiruControllerManager
{
	public static int[] keystate = new int[256];

	public const int KEYCODE_UP = 19;
	public const int KEYCODE_DOWN = 20;
	public const int KEYCODE_LEFT = 21;
	public const int KEYCODE_RIGHT = 22;
	public const int KEYCODE_BUTTON_A = 96;
	public const int KEYCODE_BUTTON_B = 97;
	public const int KEYCODE_BUTTON_X = 99;
	public const int KEYCODE_BUTTON_Y = 100;
	public const int KEYCODE_BUTTON_L1 = 102;
	public const int KEYCODE_BUTTON_R1 = 103;
	public const int KEYCODE_BUTTON_L2 = 104;
	public const int KEYCODE_BUTTON_R2 = 105;
	public const int KEYCODE_BUTTON_THUMBR = 107;
	public const int KEYCODE_BUTTON_START = 108;
	public const int KEYCODE_BUTTON_SELECT = 109;
}

public class NibiruKeyBoard
{
	private static NibiruKeyBoard s_instance;

	public static NibiruKeyBoard Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new NibiruKeyBoard();
			}
			return s_instance;
		}
	}

	public void Open()
	{
		Engine.Print("[keyboard] the system keyboard opens");
	}
}
