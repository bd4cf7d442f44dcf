/*
 * A lazily created singleton that pools instances of the Resources cube prefab. GetCube hands out
 * pooled cubes in order and instantiates a new one once the pool is used up. Reset re-parents the
 * handed-out cubes and rewinds the index, so later GetCube calls reuse the same objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class CubeController
{
	private static CubeController m_instance = null;

	public int m_dwUseIndex;

	public List<GameObject> m_listObjCube = new List<GameObject>();

	public GameObject m_objCubePrefabs;

	public Transform m_trsCubeParent;

	public static CubeController Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new CubeController();
			}
			return m_instance;
		}
	}

	/// <summary>
	/// A GameObject named CubeParent must exist when Instance is first read.
	/// </summary>
	public CubeController()
	{
		m_objCubePrefabs = Resources.Load<GameObject>("Prefabs/Cube");
		m_trsCubeParent = GameObject.Find("CubeParent").transform;
	}

	public GameObject GetCube()
	{
		if (m_dwUseIndex >= m_listObjCube.Count)
		{
			GameObject cube = Object.Instantiate(m_objCubePrefabs);
			m_listObjCube.Add(cube);
			m_dwUseIndex++;
			return cube;
		}
		GameObject result = m_listObjCube[m_dwUseIndex];
		m_dwUseIndex++;
		return result;
	}

	/// <summary>
	/// Drops the pooled list without touching its cubes, then looks up the prefab and parent again.
	/// </summary>
	public void StartZero()
	{
		m_dwUseIndex = 0;
		m_listObjCube = new List<GameObject>();
		m_objCubePrefabs = Resources.Load<GameObject>("Prefabs/Cube");
		m_trsCubeParent = GameObject.Find("CubeParent").transform;
	}

	public void Reset()
	{
		for (int i = 0; i < m_dwUseIndex; i++)
		{
			m_listObjCube[i].transform.parent = m_trsCubeParent;
			m_listObjCube[i].transform.localPosition = Vector3.zero;
		}
		m_dwUseIndex = 0;
	}
}
