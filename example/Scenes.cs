// The engine's part that the scene files would play: one builder a scene makes its objects and sets
// their fields, and the prefabs are made once. The art is blank placeholders: digit meshes named
// "0" to "9", named materials, silent clips with a length.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
	/// <summary>
	/// Register pairs each scene name with the method that builds it. Every builder makes its
	/// objects from nothing and fills the controllers' public fields, so a field added to a
	/// controller stays unset unless its builder sets it here.
	/// </summary>
	public static class Scenes
	{
		public const string Start = "scenes_start";
		public const string Show = "scenes_show";
		public const string Prototype = "scenes_prototype";
		public const string TestScene = "scenes_test";

		/// <summary>
		/// The seven names are listed in Register's order. The three mode scenes exist only as
		/// literals here and in Register, so renaming one means changing both, and JobTests
		/// compares Engine.SceneName against the same strings.
		/// </summary>
		public static readonly string[] Names = { Start, Show, "scenes_beginner", "scenes_advanced", "scenes_master", Prototype, TestScene };

		public static void Register()
		{
			SceneManager.RegisterScene(Start, BuildStart);
			SceneManager.RegisterScene(Show, BuildShow);
			SceneManager.RegisterScene("scenes_beginner", BuildGame);
			SceneManager.RegisterScene("scenes_advanced", BuildGame);
			SceneManager.RegisterScene("scenes_master", BuildGame);
			SceneManager.RegisterScene(Prototype, BuildPrototype);
			SceneManager.RegisterScene(TestScene, BuildTest);
			Engine.Build(BuildPrefabs);
		}

		/// <summary>
		/// Adds three objects to Resources: the cube that BuildPrototype and BuildTest load by the
		/// same "Prefabs/Cube" key, and the two players, each with the AudioSource on its own
		/// GameObject.
		/// </summary>
		static void BuildPrefabs()
		{
			Resources.Add("Prefabs/Cube", new GameObject("Cube"));

			GameObject audio = new GameObject("AudioContrl");
			AudioContrl audioContrl = audio.AddComponent<AudioContrl>();
			audioContrl.audiosource = audio.AddComponent<AudioSource>();
			// Clip names are what the printed audio lines carry. JobTests counts "[audio] Click",
			// "Roll1", "Roll2", "Failed" and "Success" by name, so renaming a clip breaks those
			// checks.
			audioContrl.clips = new AudioClip[]
			{
				new AudioClip("Click", 0.2f), new AudioClip("Roll1", 0.3f), new AudioClip("Roll2", 0.3f),
				new AudioClip("Failed", 1f), new AudioClip("Success", 1f)
			};
			Resources.Add("AudioContrl", audio);

			GameObject music = new GameObject("MusicContrl");
			MusicContrl musicContrl = music.AddComponent<MusicContrl>();
			musicContrl.audiosource = music.AddComponent<AudioSource>();
			// JobTests expects "menu track" to be printed on opening the menu and "game track 1"
			// once the beginner scene loads, so these names must stay as written.
			musicContrl.clips = new AudioClip[]
			{
				new AudioClip("menu track", 120f), new AudioClip("game track 1", 30f), new AudioClip("game track 2", 30f),
				new AudioClip("game track 3", 30f), new AudioClip("game track 4", 30f)
			};
			Resources.Add("MusicContrl", music);
		}

		static GameObject Make(string name, Transform parent, Vector3 position)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent;
			go.transform.position = position;
			return go;
		}

		static GameObject Make(string name, Transform parent)
		{
			// An object given no position takes its parent's position, or the origin when there is
			// no parent, so every digit slot of a row shares the row's spot.
			return Make(name, parent, parent == null ? Vector3.zero : parent.position);
		}

		static Mesh[] DigitMeshes()
		{
			// Ten new, empty meshes that differ only in their names, with index i named i.
			// Screen.Digits turns a display back into text by reading these names, so index and
			// name must agree. Each call makes a new set, so two scenes never share meshes.
			Mesh[] digits = new Mesh[10];
			for (int i = 0; i < digits.Length; i++)
			{
				digits[i] = new Mesh();
				digits[i].name = i.ToString();
			}
			return digits;
		}

		/// <summary>
		/// count digit slots under parent, each showing "0" until the game sets it.
		/// </summary>
		static MeshFilter[] Digits(Transform parent, Mesh[] digits, int count)
		{
			MeshFilter[] filters = new MeshFilter[count];
			for (int i = 0; i < count; i++)
			{
				filters[i] = Make("digit" + i, parent).AddComponent<MeshFilter>();
				// Every slot starts on mesh "0", so three new slots read "000" until the game
				// swaps meshes. digits must hold at least one mesh.
				filters[i].mesh = digits[0];
			}
			return filters;
		}

		/// <summary>
		/// The camera rig, facing -z.
		/// </summary>
		static OVRCameraRig Rig(Vector3 position)
		{
			GameObject rig = Make("OVRCameraRig", null, position);
			// A 180-degree turn about y sends the rig's forward from +z to -z, so a rig at z 10
			// looks toward the door at z -6. Its right then points along -x.
			rig.transform.eulerAngles = new Vector3(0, 180, 0);
			return rig.AddComponent<OVRCameraRig>();
		}

		static void Collider(GameObject go, string layer, Vector3 size)
		{
			// The menu's levels go on layer "Level" and the game's buttons on "UI". J3 reads each
			// level's BoxCollider to see whether it is enabled.
			go.layer = LayerMask.NameToLayer(layer);
			go.AddComponent<BoxCollider>().size = size;
		}

		static void BuildStart()
		{
			Rig(Vector3.zero);
			new GameObject("StartControl").AddComponent<StartControl>();
		}

		static void BuildShow()
		{
			Mesh[] digits = DigitMeshes();
			MainSceneCtrl ctrl = new GameObject("MainSceneCtrl").AddComponent<MainSceneCtrl>();
			ctrl.ovrCamera = Rig(Vector3.zero);

			ctrl.m_trsSelectionMode = Make("selection mode", null, new Vector3(0, 2.5f, -8)).transform;
			string[] faces = { "Beginner", "Advanced", "Master", "Ranking" };
			ctrl.m_arrAnimMode = new Animation[faces.Length];
			for (int i = 0; i < faces.Length; i++)
			{
				ctrl.m_arrAnimMode[i] = Make(faces[i], ctrl.m_trsSelectionMode).AddComponent<Animation>();
			}

			GameObject levels = Make("level select", null, new Vector3(0, -1, -6));
			ctrl.m_animLevel = levels.AddComponent<Animation>();
			ctrl.m_matLevel = new Material("level open");
			ctrl.m_matLevelLock = new Material("level locked");
			ctrl.m_meshLevel = new MeshRenderer[9];
			for (int i = 0; i < 9; i++)
			{
				// The nine positions form a 3 x 3 board read left to right, top to bottom from the
				// rig: i = 0 gives (1.5, 0.5), i = 4 gives (0, -1) and i = 8 gives (-1.5, -2.5). x
				// falls as i % 3 rises because the viewer's right is -x. These are world
				// positions, not offsets from the board at (0, -1, -6).
				GameObject level = Make("level" + (i + 1), levels.transform, new Vector3(1.5f * (1 - i % 3), 0.5f - 1.5f * (i / 3), -6));
				Collider(level, "Level", Vector3.one);
				ctrl.m_meshLevel[i] = level.AddComponent<MeshRenderer>();
			}

			GameObject ranking = Make("Ranking list", null, new Vector3(0, -1, -6));
			ctrl.m_animRanking = ranking.AddComponent<Animation>();
			ctrl.m_arrRankingSingles = new RankingSingle[5];
			for (int i = 0; i < 5; i++)
			{
				RankingSingle row = Make("row" + (i + 1), ranking.transform).AddComponent<RankingSingle>();
				row.m_arrMeshNum = digits;
				row.m_objAwaitedVacancy = Make("awaited vacancy", row.transform);
				row.m_objData = Make("data", row.transform);
				row.m_textName = Make("name", row.m_objData.transform).AddComponent<TextMesh>();
				// Four slots hold turns and three hold cubes, so 345 turns and 12 cubes read
				// "0345" and "012".
				row.m_arrTure = Digits(row.m_objData.transform, digits, 4);
				row.m_arrCube = Digits(row.m_objData.transform, digits, 3);
				ctrl.m_arrRankingSingles[i] = row;
			}

			ctrl.m_objLevelHelp = Make("level help", null);
			ctrl.m_objMasterHelp = Make("master help", null);
		}

		/// <summary>
		/// The three game scenes are alike; GameData says the mode.
		/// </summary>
		static void BuildGame()
		{
			Mesh[] digits = DigitMeshes();
			NewMainCtrl ctrl = new GameObject("NewMainCtrl").AddComponent<NewMainCtrl>();
			ctrl.ovrCamera = Rig(new Vector3(0, 0, 10));

			MainUICtrl ui = new GameObject("MainUICtrl").AddComponent<MainUICtrl>();
			ui.m_arrMeshNum = digits;
			ui.m_objLevel = Make("Level", ui.transform);
			ui.m_mfLevel = Digits(ui.m_objLevel.transform, digits, 3);
			ui.m_objGate = Make("Gate", ui.transform);
			// Two single-digit slots: the first shows the current gate and the second the number
			// of gates, so the first of five reads "1/5".
			MeshFilter[] gate = Digits(ui.m_objGate.transform, digits, 2);
			ui.m_mfGateNum = gate[0];
			ui.m_mfGateMaxNum = gate[1];
			ui.m_objTime = Make("Time", ui.transform);
			ui.m_mfCountdown = Digits(ui.m_objTime.transform, digits, 2);
			ui.m_objTurn = Make("Turn", ui.transform);
			ui.m_mfAccuracyNum = Digits(ui.m_objTurn.transform, digits, 4);
			ui.m_objCube = Make("Cube", ui.transform);
			ui.m_mfCubeNum = Digits(ui.m_objCube.transform, digits, 3);
			ctrl.m_CMainUICtrl = ui;

			GameObject door = Make("door", null, new Vector3(0, 0, -6));
			ctrl.m_CCreateDoorMesh = door.AddComponent<CreateDoorMesh>();
			// No MeshRenderer is added here, so the door must have one once CreateDoorMesh is
			// attached, or this line fails with a null reference.
			door.GetComponent<MeshRenderer>().sharedMaterial = new Material("wall");
			ctrl.m_effSuccess = Make("success effect", null).AddComponent<ParticleSystem>();
			ctrl.m_effFailed = Make("failure effect", null).AddComponent<ParticleSystem>();

			// Gaze inputs such as "look btn_ok" find these buttons by name, so the names are
			// fixed.
			Collider(Make("btn_ok", null, new Vector3(-3, -5, 4)), "UI", new Vector3(2, 1, 0.2f));
			Collider(Make("btn_display and hide", null, new Vector3(3, -5, 4)), "UI", new Vector3(2, 1, 0.2f));
		}

		static GameObject PrototypeCamera()
		{
			// The prototype and test scenes both use this pair, and Screen.Show and the tests look
			// the camera up by the name "Main Camera".
			new GameObject("NibiruController").AddComponent<NibiruController>();
			return Make("Main Camera", null, new Vector3(0, 0, 13));
		}

		static void BuildPrototype()
		{
			GameObject camera = PrototypeCamera();
			MainCtrl ctrl = new GameObject("MainCtrl").AddComponent<MainCtrl>();
			ctrl.mainCamera = camera;
			ctrl.cubePrefab = Resources.Load<GameObject>("Prefabs/Cube");
		}

		static void BuildTest()
		{
			GameObject camera = PrototypeCamera();
			Test test = new GameObject("Test").AddComponent<Test>();
			test.mainCamera = camera;
			test.cubePrefab = Resources.Load<GameObject>("Prefabs/Cube");
		}
	}
}
