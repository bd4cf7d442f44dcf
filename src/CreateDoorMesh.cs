/*
 * Builds a flat panel mesh with a hole in it. CreateDoor reads NewMainCtrl's boolean cube grid and
 * applies random moves until the grid's per-column flags differ from the starting ones. It then
 * frames the bounding box of the flagged cells inside a fixed square and fills each unflagged cell
 * inside that box. Every quad goes through AddMeshData into the vertex and index lists, which are
 * copied into the Mesh created in Awake, so Awake must run before CreateDoor. Awake also tints the
 * renderer's shared material according to the game mode.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class CreateDoorMesh : MonoBehaviour
{
	public List<Vector3> m_listVertices = new List<Vector3>();

	public List<int> m_listTriangles = new List<int>();

	private Mesh mesh;

	private MeshFilter meshFilter;

	public Vector3[] m_arrV3Point;

	public int[] m_arrdwTriangles;

	public MeshRenderer m_meshRenderer;

	public List<Vector3> m_lstV3Pos;

	/// <summary>
	/// Fixed outer corners of the panel, a 10-unit square centred on the local origin; the frame
	/// quads stretch from these corners to the bounding box.
	/// </summary>
	private Vector3 m_v3LeftTop = new Vector3(-5f, 5f);

	private Vector3 m_v3RightTop = new Vector3(5f, 5f);

	private Vector3 m_v3RightBottom = new Vector3(5f, -5f);

	private Vector3 m_v3LeftBottom = new Vector3(-5f, -5f);

	/// <summary>
	/// Per-column flags of the starting grid, true if any row in that column has a cube. The array
	/// is sized N*N, but only the first GetLength(1) entries are written.
	/// </summary>
	public bool[] m_arrDoorInit;

	/// <summary>
	/// The same per-column flags for the shuffled grid; its true entries decide where the opening
	/// is.
	/// </summary>
	public bool[] m_arrDoor;

	private void Awake()
	{
		mesh = new Mesh();
		meshFilter = GetComponent<MeshFilter>();
		meshFilter.mesh = mesh;
		m_meshRenderer = GetComponent<MeshRenderer>();
		// The colour is set on sharedMaterial, so it reaches every renderer using that material
		// asset, not only this one.
		switch (GameData.m_gameMode)
		{
		case m_eGameMode.m_eBeginnerMode:
			m_meshRenderer.sharedMaterial.SetColor("_Color", new Color(0.56078434f, 0f, 0.3372549f, 1f));
			break;
		case m_eGameMode.m_eAdvancedMode:
			m_meshRenderer.sharedMaterial.SetColor("_Color", new Color(0.2f, 0f, 1f, 1f));
			break;
		case m_eGameMode.m_eMasterMode:
			m_meshRenderer.sharedMaterial.SetColor("_Color", new Color(0.654902f, 0f, 0.02745098f, 1f));
			break;
		}
	}

	private void Update()
	{
	}

	/// <summary>
	/// Appends one quad as four new vertices and two triangles that share the diagonal from the
	/// first corner to the third. For example, with 8 vertices already stored, indices 8,10,9 and
	/// 8,11,10 are added. Corner order sets the winding, and every caller here passes top-left,
	/// top-right, bottom-right, bottom-left.
	/// </summary>
	public void AddMeshData(Vector3 _Pos0, Vector3 _Pos1, Vector3 _Pos2, Vector3 _Pos3)
	{
		int count = m_listVertices.Count;
		m_listVertices.Add(_Pos0);
		m_listVertices.Add(_Pos1);
		m_listVertices.Add(_Pos2);
		m_listVertices.Add(_Pos3);
		m_listTriangles.Add(count);
		m_listTriangles.Add(count + 2);
		m_listTriangles.Add(count + 1);
		m_listTriangles.Add(count);
		m_listTriangles.Add(count + 3);
		m_listTriangles.Add(count + 2);
	}

	private void OnGUI()
	{
	}

	private void GetMesh()
	{
		for (int i = 0; i < m_lstV3Pos.Count; i++)
		{
		}
	}

	public void CreateDoor(NewMainCtrl m_CNewMainCtrl)
	{
		// Discards quads from an earlier call so the mesh is rebuilt from scratch.
		m_listVertices.Clear();
		m_listTriangles.Clear();
		bool[,] arrbShowCubes = m_CNewMainCtrl.m_arrbShowCubes;
		m_arrDoorInit = new bool[m_CNewMainCtrl.m_NumberCubeJuzzle * m_CNewMainCtrl.m_NumberCubeJuzzle];
		m_arrDoor = new bool[m_CNewMainCtrl.m_NumberCubeJuzzle * m_CNewMainCtrl.m_NumberCubeJuzzle];
		// Index i is set true if any row j has [j, i] set.
		for (int i = 0; i < m_CNewMainCtrl.m_arrbShowCubes.GetLength(1); i++)
		{
			bool isOpen = false;
			for (int j = 0; j < m_CNewMainCtrl.m_arrbShowCubes.GetLength(0); j++)
			{
				if (m_CNewMainCtrl.m_arrbShowCubes[j, i])
				{
					isOpen = true;
				}
			}
			m_arrDoorInit[i] = isOpen;
		}
		// Applies at most 20 random moves and stops at the first one whose column flags differ
		// from the start; if none differs, the state after the 20th move is kept. Random.Range(0,
		// 10) yields 0 to 9, so every case can be picked.
		for (int k = 0; k < 20; k++)
		{
			switch (Random.Range(0, 10))
			{
			case 0:
				arrbShowCubes = m_CNewMainCtrl.ToLeft(arrbShowCubes);
				break;
			case 1:
				arrbShowCubes = m_CNewMainCtrl.ToRight(arrbShowCubes);
				break;
			case 2:
				arrbShowCubes = m_CNewMainCtrl.ToUp(arrbShowCubes);
				break;
			case 3:
				arrbShowCubes = m_CNewMainCtrl.ToDown(arrbShowCubes);
				break;
			case 4:
				arrbShowCubes = m_CNewMainCtrl.ToUp(arrbShowCubes);
				arrbShowCubes = m_CNewMainCtrl.ToUp(arrbShowCubes);
				break;
			case 5:
				arrbShowCubes = m_CNewMainCtrl.ToRight(arrbShowCubes);
				arrbShowCubes = m_CNewMainCtrl.ToRight(arrbShowCubes);
				break;
			case 6:
				arrbShowCubes = m_CNewMainCtrl.ToRight(arrbShowCubes);
				arrbShowCubes = m_CNewMainCtrl.ToUp(arrbShowCubes);
				break;
			case 7:
				arrbShowCubes = m_CNewMainCtrl.ToRight(arrbShowCubes);
				arrbShowCubes = m_CNewMainCtrl.ToUp(arrbShowCubes);
				arrbShowCubes = m_CNewMainCtrl.ToUp(arrbShowCubes);
				break;
			case 8:
				arrbShowCubes = m_CNewMainCtrl.ToUp(arrbShowCubes);
				arrbShowCubes = m_CNewMainCtrl.ToRight(arrbShowCubes);
				break;
			case 9:
				arrbShowCubes = m_CNewMainCtrl.ToUp(arrbShowCubes);
				arrbShowCubes = m_CNewMainCtrl.ToRight(arrbShowCubes);
				arrbShowCubes = m_CNewMainCtrl.ToRight(arrbShowCubes);
				break;
			}
			// Rebuilt on each try so flags from an earlier try never carry over.
			m_arrDoor = new bool[m_CNewMainCtrl.m_NumberCubeJuzzle * m_CNewMainCtrl.m_NumberCubeJuzzle];
			for (int l = 0; l < arrbShowCubes.GetLength(1); l++)
			{
				bool isOpen = false;
				for (int m = 0; m < arrbShowCubes.GetLength(0); m++)
				{
					if (arrbShowCubes[m, l])
					{
						isOpen = true;
						break;
					}
				}
				m_arrDoor[l] = isOpen;
			}
			if (!CompareDoor(m_arrDoorInit, m_arrDoor))
			{
				break;
			}
		}
		m_lstV3Pos = new List<Vector3>();
		int numberCubeJuzzle = m_CNewMainCtrl.m_NumberCubeJuzzle;
		// Centres the cells on the origin, shifting by half a cell when N is even. With N=4, index
		// 0 gets x = 4/2 - 0 - 0.5 = 1.5 and index 3 gets x = 2 - 3 - 0.5 = -1.5. With N=3,
		// indices 0 to 2 get x = 1, 0, -1.
		float halfCell = (numberCubeJuzzle % 2 == 0) ? 0.5f : 0f;
		float minX = float.MaxValue;
		float maxX = float.MinValue;
		float minY = float.MaxValue;
		float maxY = float.MinValue;
		// Grows the box over the unit cell of each true entry; a cell centred at (1.5, 1.5)
		// extends it to cover x 1 to 2 and y 1 to 2.
		for (int n = 0; n < m_arrDoor.Length; n++)
		{
			if (m_arrDoor[n])
			{
				Vector3 centre = new Vector3(numberCubeJuzzle / 2 - n % numberCubeJuzzle - halfCell, numberCubeJuzzle / 2 - n / numberCubeJuzzle - halfCell);
				Vector3 topLeft = centre + new Vector3(-0.5f, 0.5f);
				Vector3 bottomRight = centre + new Vector3(0.5f, -0.5f);
				minX = Mathf.Min(minX, topLeft.x);
				maxX = Mathf.Max(maxX, bottomRight.x);
				minY = Mathf.Min(minY, bottomRight.y);
				maxY = Mathf.Max(maxY, topLeft.y);
			}
		}
		// Top, right, bottom and left strips cover the space between the outer square and the box,
		// leaving the box itself uncovered.
		AddMeshData(m_v3LeftTop, m_v3RightTop, new Vector3(maxX, maxY), new Vector3(minX, maxY));
		AddMeshData(new Vector3(maxX, maxY), m_v3RightTop, m_v3RightBottom, new Vector3(maxX, minY));
		AddMeshData(new Vector3(minX, minY), new Vector3(maxX, minY), m_v3RightBottom, m_v3LeftBottom);
		AddMeshData(m_v3LeftTop, new Vector3(minX, maxY), new Vector3(minX, minY), m_v3LeftBottom);
		// Covers false entries whose centre lies strictly inside the box, so inside the opening
		// only true cells stay open. Cells on or outside the box edge are skipped because the
		// frame already covers that area.
		for (int n = 0; n < m_arrDoor.Length; n++)
		{
			if (!m_arrDoor[n])
			{
				Vector3 centre = new Vector3(numberCubeJuzzle / 2 - n % numberCubeJuzzle - halfCell, numberCubeJuzzle / 2 - n / numberCubeJuzzle - halfCell);
				if (centre.x < maxX && minX < centre.x && centre.y < maxY && minY < centre.y)
				{
					Vector3 topLeft = centre + new Vector3(-0.5f, 0.5f);
					Vector3 topRight = centre + new Vector3(0.5f, 0.5f);
					Vector3 bottomRight = centre + new Vector3(0.5f, -0.5f);
					Vector3 bottomLeft = centre + new Vector3(-0.5f, -0.5f);
					AddMeshData(topLeft, topRight, bottomRight, bottomLeft);
				}
			}
		}
		// Clearing first keeps the old triangle indices from pointing past the new vertex array;
		// normals are then recomputed for lighting.
		mesh.Clear();
		mesh.vertices = m_listVertices.ToArray();
		mesh.triangles = m_listTriangles.ToArray();
		mesh.RecalculateNormals();
	}

	/// <summary>
	/// Returns true when every index of door0 matches door1; door1 must be at least as long as
	/// door0.
	/// </summary>
	public bool CompareDoor(bool[] door0, bool[] door1)
	{
		for (int i = 0; i < door0.Length; i++)
		{
			if (door0[i] != door1[i])
			{
				return false;
			}
		}
		return true;
	}
}
