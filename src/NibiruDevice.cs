using UnityEngine;

/// <summary>
/// Mirrors controller 1 state into public fields each frame so other scripts can read buttons,
/// sticks, orientation, gesture and the brain-sensor values without calling the plugin.
/// </summary>
public class NibiruDevice : MonoBehaviour {

	public int Blink = 0;
	public int attention = 0;
	public int mediation = 0;
	public  Quaternion q = Quaternion.identity;
	/// <summary>
	/// Buttons start at 1 before the first Update; the values are copied unchanged from the
	/// plugin's key-state array.
	/// </summary>
	public int L1=1, L2=1, SELECT=1, ST=1, UP=1, DOWN=1, LEFT=1, RIGHT=1, A=1, B=1, X=1, Y=1,  R=1,  MENU=1,R1=1,R2=1,R3=1;
	public float leftStickX=0 ,leftStickY=0,rightStickX=0,rightStickY=0;
	public int GestureCode = 255;
	public int poorSignal = 200;
	public string datatest = string.Empty;
	void Start () 
	{
		ControllerAndroid.onStart ();
	}
	void Update ()
	{
		// The shared keystate array is replaced here every frame, so any reader of
		// NibiruControllerManager.keystate sees this frame's snapshot.
		NibiruControllerManager.keystate = ControllerAndroid.getKeyAction (1);
		L1 = NibiruControllerManager.keystate [NibiruControllerManager.KEYCODE_BUTTON_L1];
		L2  = NibiruControllerManager.keystate [NibiruControllerManager.KEYCODE_BUTTON_L2];
		SELECT = NibiruControllerManager.keystate [NibiruControllerManager.KEYCODE_BUTTON_SELECT];
		ST = NibiruControllerManager.keystate [NibiruControllerManager.KEYCODE_BUTTON_START];
		UP = NibiruControllerManager.keystate [NibiruControllerManager.KEYCODE_UP];
		DOWN = NibiruControllerManager.keystate [NibiruControllerManager.KEYCODE_DOWN];
		LEFT = NibiruControllerManager.keystate [NibiruControllerManager.KEYCODE_LEFT];
		RIGHT = NibiruControllerManager.keystate [NibiruControllerManager.KEYCODE_RIGHT];
		A = NibiruControllerManager.keystate [NibiruControllerManager.KEYCODE_BUTTON_A];
		B = NibiruControllerManager.keystate [NibiruControllerManager.KEYCODE_BUTTON_B];
		X = NibiruControllerManager.keystate [NibiruControllerManager.KEYCODE_BUTTON_X];
		Y = NibiruControllerManager.keystate [NibiruControllerManager.KEYCODE_BUTTON_Y];
		R1 = NibiruControllerManager.keystate[NibiruControllerManager.KEYCODE_BUTTON_R1];
		R2 = NibiruControllerManager.keystate[NibiruControllerManager.KEYCODE_BUTTON_R2];
		R3 = NibiruControllerManager.keystate [NibiruControllerManager.KEYCODE_BUTTON_THUMBR];
		GestureCode = ControllerAndroid.getGesture(1);
		// The order of the axis array is left X, left Y, right X, right Y; SetAxisData needs at
		// least four entries.
		SetAxisData(ControllerAndroid.getMotion (1));
		SetQuat(ControllerAndroid.getQuat (1));
		Blink = ControllerAndroid.getBlink(1);
		SetBrainData(ControllerAndroid.getBrain(1));
	}

    private void OnApplicationPause(){
		ControllerAndroid.onPause();
	}
	private void OnApplicationQuit() {
		ControllerAndroid.onStop();
	}
	/// <summary>
	/// Expects x, y, z, w in that order; a shorter array throws IndexOutOfRangeException.
	/// </summary>
	private void SetQuat(float [] message) 
	{

		q.x = message [0];
		q.y = message [1];
		q.z = message [2];
		q.w = message [3];
	} 

	private void SetAxisData( float[] message)
	{

		leftStickX = message [0];
		leftStickY = message [1];
		rightStickX = message [2];
		rightStickY = message [3];
	}

	/// <summary>
	/// Index 0 is the signal quality, then attention and mediation; needs at least three entries.
	/// </summary>
	private void SetBrainData( int[] message)
	{
		poorSignal = message [0];
		attention = message [1];
		mediation = message [2];
	}
}
