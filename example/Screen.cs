// What the headset shows, as text: the scene, tips and labels, the HUD digits, the menu, the wall
// with the cubes in front of it, or the prototype's camera.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Show writes the scene in a fixed order: header, active tips, labels, then a menu section and
	/// a game section only when their controllers exist, and last a camera line.
	/// </summary>
	public static class Screen
	{
		public static string Show()
		{
			StringBuilder s = new StringBuilder();
			s.AppendLine("== " + Engine.SceneName + "  (" + Time.time.ToString("0.00") + " s)");
			foreach (GameObject go in Engine.Objects)
			{
				TextMesh text = go.GetComponent<TextMesh>();
				// Only active tips are listed. Every object with a TipsSingle must also carry a
				// TextMesh, because its text and colour are read without a check.
				if (go.GetComponent<TipsSingle>() != null && go.activeInHierarchy)
				{
					s.AppendLine("tip: " + text.text + " (" + ColorName(text.color) + ")");
				}
			}
			foreach (string label in Engine.Labels)
			{
				s.AppendLine("label: " + label);
			}
			MainSceneCtrl menu = Find<MainSceneCtrl>();
			if (menu != null)
			{
				Menu(s, menu);
			}
			NewMainCtrl game = Find<NewMainCtrl>();
			if (game != null)
			{
				Game(s, game);
			}
			GameObject camera = GameObject.Find("Main Camera");
			if (camera != null)
			{
				Vector3 p = camera.transform.position;
				GameObject parent = GameObject.Find("CubeParent");
				s.AppendLine(string.Format("camera at ({0:0.00}, {1:0.00}, {2:0.00}); cubes under CubeParent: {3}", p.x, p.y, p.z, parent == null ? 0 : parent.transform.childCount));
			}
			return s.ToString();
		}

		static T Find<T>() where T : Component
		{
			return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
		}

		static string ColorName(Color c)
		{
			// Red is recognised by zero green and blue alone. Color.yellow (1, 0.92, 0.016) has
			// blue below 0.5 and reads "yellow", Color.white reads "white", and any other colour
			// falls into one of the three by the same tests.
			return c.g == 0 && c.b == 0 ? "red" : c.b < 0.5f ? "yellow" : "white";
		}

		/// <summary>
		/// The digits that the mesh filters show, read from the digit meshes' names.
		/// </summary>
		public static string Digits(MeshFilter[] filters)
		{
			// Slots whose meshes are named "0", "1" and "2" read "012"; an empty array reads as an
			// empty string.
			return string.Concat(filters.Select(f => f.mesh.name));
		}

		static void Menu(StringBuilder s, MainSceneCtrl menu)
		{
			// Master help wins when both helps are active; with neither, nothing follows the face
			// name.
			s.AppendLine("face: " + (eSelectModeType)menu.m_dwCurrSelectMode + (menu.m_objMasterHelp.activeSelf ? "  (master help)" : menu.m_objLevelHelp.activeSelf ? "  (level help)" : string.Empty));
			if (GameObject.Find("level select") != null)
			{
				s.Append("levels open:");
				for (int i = 0; i < menu.m_meshLevel.Length; i++)
				{
					// A level counts as open when its renderer holds the very Material object kept
					// in m_matLevel.
					if (menu.m_meshLevel[i].sharedMaterial == menu.m_matLevel)
					{
						s.Append(" " + (i + 1));
					}
				}
				s.AppendLine();
			}
			if (GameObject.Find("Ranking list") != null)
			{
				for (int i = 0; i < menu.m_arrRankingSingles.Length; i++)
				{
					RankingSingle row = menu.m_arrRankingSingles[i];
					s.AppendLine("  " + (i + 1) + ". " + (row.m_objData.activeSelf ? row.m_textName.text + "  turns " + Digits(row.m_arrTure) + "  cubes " + Digits(row.m_arrCube) : "-"));
				}
			}
		}

		static void Game(StringBuilder s, NewMainCtrl game)
		{
			MainUICtrl ui = game.m_CMainUICtrl;
			StringBuilder hud = new StringBuilder("HUD:");
			if (ui.m_objLevel.activeInHierarchy)
			{
				hud.Append("  level " + Digits(ui.m_mfLevel));
			}
			if (ui.m_objGate.activeInHierarchy)
			{
				hud.Append("  gate " + ui.m_mfGateNum.mesh.name + "/" + ui.m_mfGateMaxNum.mesh.name);
			}
			if (ui.m_objTime.activeInHierarchy)
			{
				hud.Append("  time " + Digits(ui.m_mfCountdown));
			}
			if (ui.m_objTurn.activeInHierarchy)
			{
				hud.Append("  turns " + Digits(ui.m_mfAccuracyNum));
			}
			if (ui.m_objCube.activeInHierarchy)
			{
				hud.Append("  cubes " + Digits(ui.m_mfCubeNum));
			}
			s.AppendLine(hud.ToString());

			// n is the grid width, and for even n the cell centres fall on half units. With n = 5,
			// n / 2 is 2 in integer division, so a cube at x = 0 lands in column 2 and one at x =
			// 2 in column 0. With n = 6, column 0 is at x = 2.5. Column grows as x falls, which
			// matches the rig's view, where right is -x.
			int n = game.m_NumberCubeJuzzle;
			float shift = n % 2 == 0 ? 0.5f : 0f;
			bool[,] cubes = new bool[n, n];
			GameObject parent = GameObject.Find("CubeParent");
			if (parent != null)
			{
				for (int i = 0; i < parent.transform.childCount; i++)
				{
					Vector3 p = parent.transform.GetChild(i).position;
					int column = (int)Math.Round(n / 2 - shift - p.x);
					int row = (int)Math.Round(n / 2 - shift - p.y);
					if (column >= 0 && column < n && row >= 0 && row < n)
					{
						cubes[row, column] = true;
					}
				}
				s.AppendLine(string.Format("cluster at z {0:0.0}", parent.transform.position.z));
			}
			else
			{
				s.AppendLine("cluster hidden");
			}
			Mesh wall = game.m_CCreateDoorMesh.GetComponent<MeshFilter>().mesh;
			for (int row = 0; row < n; row++)
			{
				StringBuilder line = new StringBuilder("  ");
				for (int column = 0; column < n; column++)
				{
					// The same mapping, run backwards, gives each cell's centre, and the wall is
					// tested there.
					bool closed = Covers(wall, n / 2 - column - shift, n / 2 - row - shift);
					// X is a cube where the wall is solid, o a cube in a hole, # wall and . an
					// empty hole.
					line.Append(cubes[row, column] ? (closed ? 'X' : 'o') : (closed ? '#' : '.'));
				}
				s.AppendLine(line.ToString());
			}
		}

		/// <summary>
		/// Whether a triangle of the wall covers the point (x, y).
		/// </summary>
		static bool Covers(Mesh wall, float x, float y)
		{
			// Triangles are read three indices at a time, and a trailing index that does not
			// complete one is skipped. Only x and y count. The point is covered when its three
			// edge values are not of mixed sign, so a point on an edge, with one value 0, counts
			// as covered.
			for (int t = 0; t + 2 < wall.triangles.Length; t += 3)
			{
				Vector3 a = wall.vertices[wall.triangles[t]];
				Vector3 b = wall.vertices[wall.triangles[t + 1]];
				Vector3 c = wall.vertices[wall.triangles[t + 2]];
				float d1 = (x - b.x) * (a.y - b.y) - (a.x - b.x) * (y - b.y);
				float d2 = (x - c.x) * (b.y - c.y) - (b.x - c.x) * (y - c.y);
				float d3 = (x - a.x) * (c.y - a.y) - (c.x - a.x) * (y - a.y);
				bool negative = d1 < 0 || d2 < 0 || d3 < 0;
				bool positive = d1 > 0 || d2 > 0 || d3 > 0;
				if (!(negative && positive))
				{
					return true;
				}
			}
			return false;
		}
	}
}
