using UnityEngine;
using System.Collections;

public class Test : MonoBehaviour 
{
	private int m_NumberCubeJuzzle = 3;

	public bool[,] m_bArrCubeJuzzle;

	public bool[,] m_bArrTempCubeJuzzle;
	
	public bool[,] m_bArrTemp1CubJuzzle;

	public bool[,] m_bArrTemp2CubJuzzle;
	
	public bool[,] m_bArrTemp3CubJuzzle;

	public bool[,] m_bArrTemp4CubJuzzle;

	public bool[] m_bArrDoorCubeJuzzle;

	public GameObject cubePrefab;

	public GameObject mainCamera;

	public Transform m_trsCubeParent;

	private bool isCanRot = true;

	private float speed = 6f;

	void Start () 
	{
		// Each layer i holds an N by N face flattened row-major into N*N cells, so for N=3 cell j
		// maps to column j%3 and row j/3.
		m_bArrCubeJuzzle = new bool[m_NumberCubeJuzzle,m_NumberCubeJuzzle*m_NumberCubeJuzzle];
		m_bArrTempCubeJuzzle = new bool[m_NumberCubeJuzzle,m_NumberCubeJuzzle*m_NumberCubeJuzzle];
		m_bArrTemp1CubJuzzle = new bool[m_NumberCubeJuzzle,m_NumberCubeJuzzle*m_NumberCubeJuzzle];
		m_bArrTemp2CubJuzzle = new bool[m_NumberCubeJuzzle,m_NumberCubeJuzzle*m_NumberCubeJuzzle];
		m_bArrTemp3CubJuzzle = new bool[m_NumberCubeJuzzle,m_NumberCubeJuzzle*m_NumberCubeJuzzle];
		m_bArrTemp4CubJuzzle = new bool[m_NumberCubeJuzzle,m_NumberCubeJuzzle*m_NumberCubeJuzzle];
		

		m_bArrDoorCubeJuzzle = new bool[m_NumberCubeJuzzle*m_NumberCubeJuzzle];
		int indexx = Random.Range(0,3);
		int indexy = Random.Range(0,3);

		m_bArrCubeJuzzle[0,0] = true;
		m_bArrCubeJuzzle[0,1] = true;
		m_bArrCubeJuzzle[0,2] = true;

		m_bArrCubeJuzzle[0,8] = true;
		m_bArrCubeJuzzle[1,6] = true;
		m_bArrCubeJuzzle[1,7] = true;
		m_bArrCubeJuzzle[1,8] = true;
		m_bArrCubeJuzzle[2,0] = true;
		m_bArrCubeJuzzle[2,1] = true;
		m_bArrCubeJuzzle[2,2] = true;

		m_bArrDoorCubeJuzzle[1] = true;
		m_bArrDoorCubeJuzzle[3] = true;
		m_bArrDoorCubeJuzzle[4] = true;
		m_bArrDoorCubeJuzzle[5] = true;
		m_bArrDoorCubeJuzzle[7] = true;
	}
	private void CreateCube(bool[,] _bArrTempCubejuzzle,GameObject objParent)
	{
		for(int i=0;i< _bArrTempCubejuzzle.GetLength(0);i++)
		{
			for(int j = 0;j<_bArrTempCubejuzzle.GetLength(1);j++)
			{
				if(_bArrTempCubejuzzle[i,j])
				{
					GameObject tempGo = GameObject.Instantiate(cubePrefab);
					tempGo.name = "cube"+i+"_"+j;
					tempGo.transform.parent =  objParent.transform;
					// Even sizes shift by half a cell so cubes centre on the origin; with N=3 the
					// offsets are -1, 0, 1.
					float halfCell = m_NumberCubeJuzzle % 2 == 0 ? 0.5f:0;
					tempGo.transform.localPosition = new Vector3(j % m_NumberCubeJuzzle-(m_NumberCubeJuzzle/2)+halfCell,-(j/m_NumberCubeJuzzle-(m_NumberCubeJuzzle/2)+halfCell),i% m_NumberCubeJuzzle-(m_NumberCubeJuzzle/2)+halfCell);
				}
			}
		}
	}
	

	private void TestScript()
	{
		GameObject frontGo = new GameObject("1");
		CreateCube(m_bArrCubeJuzzle,frontGo);
		GameObject leftGo = new GameObject("Left");
		for(int i=0;i< m_bArrCubeJuzzle.GetLength(0);i++)
		{
			for(int j = 0;j<m_bArrCubeJuzzle.GetLength(1);j++)
			{
				if(m_bArrCubeJuzzle[i,j])
				{
					// Each block writes a rotated copy of the layout into its own array; cells are
					// only set, never cleared, so calling it twice keeps older cells.
					int p = m_NumberCubeJuzzle - 1 - ( j % m_NumberCubeJuzzle);
					int q = i + ( m_NumberCubeJuzzle * (j/m_NumberCubeJuzzle));
					m_bArrTempCubeJuzzle[p ,q]= true;
				}
			}
		}
		CreateCube(m_bArrTempCubeJuzzle,leftGo);
		GameObject upGo = new GameObject("Up");
		for(int i=0;i< m_bArrCubeJuzzle.GetLength(0);i++)
		{
			for(int j = 0;j<m_bArrCubeJuzzle.GetLength(1);j++)
			{
				if(m_bArrCubeJuzzle[i,j])
				{
					int p =  m_NumberCubeJuzzle - 1 - ( j / m_NumberCubeJuzzle);
					int q = i *  (m_NumberCubeJuzzle) +(j % m_NumberCubeJuzzle);
					m_bArrTemp1CubJuzzle[p ,q]= true;
				}
			}
		}
		CreateCube(m_bArrTemp1CubJuzzle,upGo);
		GameObject rightGo = new GameObject("Rigth");
		for(int i=0;i< m_bArrCubeJuzzle.GetLength(0);i++)
		{
			for(int j = 0;j<m_bArrCubeJuzzle.GetLength(1);j++)
			{
				if(m_bArrCubeJuzzle[i,j])
				{
					int p =  j % m_NumberCubeJuzzle;
					int q = m_NumberCubeJuzzle - 1 - ( i % m_NumberCubeJuzzle) + ( j/m_NumberCubeJuzzle)*m_NumberCubeJuzzle;
					m_bArrTemp2CubJuzzle[p ,q]= true;
				}
			}
		}
		CreateCube(m_bArrTemp2CubJuzzle,rightGo);
		GameObject backGo = new GameObject("hou");
		for(int i=0;i< m_bArrCubeJuzzle.GetLength(0);i++)
		{
			for(int j = 0;j<m_bArrCubeJuzzle.GetLength(1);j++)
			{
				if(m_bArrCubeJuzzle[i,j])
				{
					int p = m_NumberCubeJuzzle -1 - i;
					int q = (j / m_NumberCubeJuzzle) *m_NumberCubeJuzzle + m_NumberCubeJuzzle - 1- (j % m_NumberCubeJuzzle);
					m_bArrTemp3CubJuzzle[p ,q]= true;
				}
			}
		}
		CreateCube(m_bArrTemp3CubJuzzle,backGo);
		GameObject downGo = new GameObject("Down");
		for(int i=0;i< m_bArrCubeJuzzle.GetLength(0);i++)
		{
			for(int j = 0;j<m_bArrCubeJuzzle.GetLength(1);j++)
			{
				if(m_bArrCubeJuzzle[i,j])
				{
					int p = j/ m_NumberCubeJuzzle;
					int q = (m_NumberCubeJuzzle -1 - i)*m_NumberCubeJuzzle+j%m_NumberCubeJuzzle;
					m_bArrTemp4CubJuzzle[p ,q]= true;
				}
			}
		}
		CreateCube(m_bArrTemp4CubJuzzle,downGo);
	}
	void Update () 
	{
		if(NibiruController.Instance.IsOnClickLeft()||NibiruController.Instance.IsOnClickRight())
		{
			if(NibiruController.Instance.IsOnClickLeft())
			{
				mainCamera.transform.position = Vector3.MoveTowards(mainCamera.transform.position,new Vector3(3,mainCamera.transform.position.y,13),Time.deltaTime*5);
			}else
			{
				mainCamera.transform.position = Vector3.MoveTowards(mainCamera.transform.position,new Vector3(-3,mainCamera.transform.position.y,13),Time.deltaTime*5);
			}

		}else
		{
			mainCamera.transform.position = Vector3.MoveTowards(mainCamera.transform.position,new Vector3(0,mainCamera.transform.position.y,13),Time.deltaTime*5);
		}
	}
	void OnGUI()
	{
		GUILayout.Label("isCanRot   "+isCanRot);
	}

	IEnumerator OnLeft()
	{
		isCanRot = false;
		Quaternion temp = m_trsCubeParent.rotation;
		float index = 0;
		// Exact comparison ends because MoveTowards lands exactly on 90; with speed 6 that takes
		// 15 frames.
		while (index != 90)
		{
			yield return new WaitForEndOfFrame();
			index = Mathf.MoveTowards(index,90,speed);
			// Each frame rotates from the saved start, so rounding does not build up over the
			// turn.
			m_trsCubeParent.rotation = Quaternion.AngleAxis(index,Vector3.up) * temp;
		}
		isCanRot = true;
	}
	IEnumerator OnRight()
	{
		isCanRot = false;
		Quaternion temp = m_trsCubeParent.rotation;
		float index = 0;
		while (index != 90)
		{
			yield return new WaitForEndOfFrame();
			index = Mathf.MoveTowards(index,90,speed);
			m_trsCubeParent.rotation = Quaternion.AngleAxis(index,-Vector3.up) * temp;
		}
		isCanRot = true;
	}
	IEnumerator OnUp()
	{
		isCanRot = false;
		Quaternion temp = m_trsCubeParent.rotation;
		float index = 0;
		while (index != 90)
		{
			yield return new WaitForEndOfFrame();
			index = Mathf.MoveTowards(index,90,speed);
			m_trsCubeParent.rotation = Quaternion.AngleAxis(index,-Vector3.right) * temp;
		}
		isCanRot = true;
	}
	IEnumerator OnDown()
	{
		isCanRot = false;
		Quaternion temp = m_trsCubeParent.rotation;
		float index = 0;
		while (index != 90)
		{
			yield return new WaitForEndOfFrame();
			index = Mathf.MoveTowards(index,90,speed);
			m_trsCubeParent.rotation = Quaternion.AngleAxis(index,Vector3.right) * temp;
		}
		isCanRot = true;
	}
}
