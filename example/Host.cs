// The host's side of the engine: typed commands become controller input, then the frames run.
using System;
using System.Globalization;
using UnityEngine;

namespace Example
{
	public static class Host
	{
		public const string Help =
			"Commands: left, right, up, down, start (controller buttons); space; back (a short Back);\n" +
			"hold (Back held one second); look NAME (turn the camera's centre eye at that object);\n" +
			"stick left|right|up|down|off (the Nibiru stick); wait SECONDS; quit.\n" +
			"Each command is followed by one second of frames. Scenes: " + "{0}";

		/// <summary>
		/// Registers the scenes and prefabs and opens the first scene.
		/// </summary>
		public static void Setup(string scene)
		{
			Scenes.Register();
			Engine.Open(scene);
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count && !Engine.QuitRequested; i++)
			{
				Engine.Step();
			}
		}

		public static void Seconds(float seconds)
		{
			Frames((int)Math.Round(seconds * Engine.FramesPerSecond));
		}

		/// <summary>
		/// Does what the command says, without the second of frames that follows it; false for a
		/// command it does not know.
		/// </summary>
		public static bool Press(string command)
		{
			string[] words = command.Trim().Split(new char[] { ' ' }, 2);
			string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
			switch (words[0])
			{
				case "left":
					OVRInput.Press(OVRInput.RawButton.DpadLeft);
					return true;
				case "right":
					OVRInput.Press(OVRInput.RawButton.DpadRight);
					return true;
				case "up":
					OVRInput.Press(OVRInput.RawButton.DpadUp);
					return true;
				case "down":
					OVRInput.Press(OVRInput.RawButton.DpadDown);
					return true;
				case "start":
					OVRInput.Press(OVRInput.RawButton.Start);
					return true;
				case "space":
					Tap("Space", 0.1f);
					return true;
				case "back":
					Tap("Cancel", 0.1f);
					return true;
				case "hold":
					Tap("Cancel", 1f);
					return true;
				case "look":
					return Look(argument);
				case "stick":
					return Stick(argument);
				case "wait":
					float seconds;
					if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
					{
						return false;
					}
					Seconds(seconds);
					return true;
				case "quit":
					Application.Quit();
					return true;
			}
			return false;
		}

		/// <summary>
		/// Does the command, runs one second of frames and returns the screen.
		/// </summary>
		public static string Run(string command)
		{
			if (!Press(command))
			{
				return "? " + command + "\n" + string.Format(Help, string.Join(", ", Scenes.Names)) + "\n";
			}
			Seconds(1f);
			return Engine.QuitRequested ? string.Empty : Screen.Show();
		}

		static void Tap(string button, float seconds)
		{
			Input.Hold(button);
			Seconds(seconds);
			Input.Release(button);
		}

		/// <summary>
		/// Turns the centre eye of the camera rig so that it looks at the named active object.
		/// </summary>
		static bool Look(string name)
		{
			GameObject target = GameObject.Find(name);
			GameObject rig = GameObject.Find("OVRCameraRig");
			if (target == null || rig == null)
			{
				return false;
			}
			Transform eye = rig.GetComponent<OVRCameraRig>().centerEyeAnchor;
			Vector3 to = target.transform.position - eye.position;
			float yaw = (float)(Math.Atan2(to.x, to.z) * 180 / Math.PI);
			float pitch = (float)(-Math.Asin(to.y / to.magnitude) * 180 / Math.PI);
			eye.rotation = Quaternion.AngleAxis(yaw, Vector3.up) * Quaternion.AngleAxis(pitch, Vector3.right);
			return true;
		}

		static bool Stick(string direction)
		{
			float x = 0;
			float y = 0;
			switch (direction)
			{
				case "left": x = -1; break;
				case "right": x = 1; break;
				case "up": y = -1; break;
				case "down": y = 1; break;
				case "off": break;
				default: return false;
			}
			ControllerAndroid.motion[0] = x;
			ControllerAndroid.motion[1] = y;
			return true;
		}
	}
}
