/*
 * Builds a random cube puzzle on an N×N×N grid, where N is m_NumberCubeJuzzle. Start seeds the
 * centre cell, and RandomPos grows a connected footprint outward from it by recursion, then
 * flattens the result into m_arrbShowDoor. CreateArrCubeJuzzle extends each footprint cell into a
 * random run of depths through the centre layer. CreateCube then instantiates one prefab per
 * filled cell under a new parent. Update slides the camera sideways while a NibiruController click
 * is held, the four coroutines each turn that parent a quarter turn, and the To* methods remap an
 * occupancy grid for the same quarter turns.
 */
using UnityEngine;
using System.Collections;
/*
 * 1.使用二维数组做每块方块是否打开的标记
 * 2.使用二维数组里面为true的做cube
 *
 */
public class MainCtrl : MonoBehaviour
{
    enum Dir
    {
        Up,
        Left,
        Down,
        Right
    };

    /// <summary>
    /// Footprint flattened row-major at index x * m_NumberCubeJuzzle + y. CreateDoor replaces it
    /// with an N*N array, so the inspector size of 16 does not survive Start.
    /// </summary>
    public bool[] m_arrbShowDoor = new bool[16];
    /// <summary>
    /// Working footprint indexed [x, y] that RandomPos and IsCanShow read and write; it is copied
    /// into m_arrbShowDoor only once growth has finished.
    /// </summary>
    private bool[,] m_arrbShowDoortemp;
    public GameObject m_doorContentPrefab;

    /// <summary>
    /// Side length N of the grid; every index range in this class is derived from it.
    /// </summary>
    public int m_NumberCubeJuzzle = 5; //随机生成的数量
    public int m_dwTempX;
    public int m_dwTempY;

    /// <summary>
    /// Number of footprint cells still to be placed; CreateDoor sets it and RandomPos counts it
    /// down to zero.
    /// </summary>
    int index = 0;
    public Transform m_trsCubeParent;

    public GameObject cubePrefab;
    public GameObject mainCamera;
    public bool isCanRot = true;
    /// <summary>
    /// Degrees added per frame by the rotation coroutines, so a 90 degree turn takes 15 frames.
    /// </summary>
    float speed = 6;

    //记录可以生成cube的区域
    System.Collections.Generic.List<Vector2> m_list = new System.Collections.Generic.List<Vector2>();
    
    // Use this for initialization
    void Start()
    {
        // Replaced before CreateDoor so that growth starts from only the centre cell that
        // CreateDoor adds.
        m_list = new System.Collections.Generic.List<Vector2>();

        CreateDoor();

        // Must run after CreateDoor, which fills m_arrbShowDoor.
        CreateArrCubeJuzzle(m_arrbShowDoor);
    }

    void CreateDoor()
    {
        
        m_arrbShowDoor = new bool[m_NumberCubeJuzzle * m_NumberCubeJuzzle];
        m_arrbShowDoortemp = new bool[m_NumberCubeJuzzle, m_NumberCubeJuzzle];

        // Random.Range with ints excludes the maximum, so for N = 5 this yields 5 to 19 cells in
        // total, the centre included.
        index = Random.Range(m_NumberCubeJuzzle, m_NumberCubeJuzzle * m_NumberCubeJuzzle - m_NumberCubeJuzzle);

        m_dwTempX = m_NumberCubeJuzzle / 2;
        m_dwTempY = m_NumberCubeJuzzle / 2;
        //生成中心cube
        m_arrbShowDoortemp[m_dwTempX, m_dwTempY] = true;
        // The centre counts as one of the cells, leaving one fewer for RandomPos to place.
        index--;
        m_list.Add(new Vector2(m_dwTempX, m_dwTempY));

        // RandomPos recurses until index reaches zero, so m_arrbShowDoor is complete when this
        // call returns.
        RandomPos();
    }

    /// <summary>
    /// Grows the footprint one frontier cell per call. It picks a random cell from m_list and tries
    /// its four neighbours starting from a random direction, marking each in-bounds empty neighbour
    /// and listing it, until index runs out. A cell with no empty neighbour is dropped from m_list.
    /// Each call therefore either places a cell or drops one.
    /// </summary>
    void RandomPos()
    {
        // Nothing left to place; returns without touching either array.
        if(index <= 0)
        {
            return;
        }
        //随机生成的开始位置
        Vector2 pos = m_list[Random.Range(0, m_list.Count)]; 

        int dwTempX = (int)pos.x;
        int dwTempY = (int)pos.y;
        // Offset into the Up, Left, Down, Right order, so the first direction tried is random and
        // the other three follow cyclically; for example, randomDir 2 tries 2, 3, 0, 1.
        int randomDir = Random.Range(0, 4);//上左下右  随机取余数的起始值

        for (int i = 0; i < 4; i++)
        {
            int t_dwTempDir = (i + randomDir) % 4;
            
            // Stops as soon as the target count is met, even partway through the neighbours.
            if (index <= 0)
                break;

            switch (t_dwTempDir)
            {
                // Up: y - 1, only when y is at least 1 so the index stays inside the grid.
                case 0:
                    if (dwTempY >= 1)
                    {
                        if (!m_arrbShowDoortemp[dwTempX, dwTempY - 1])
                        {
                            m_arrbShowDoortemp[dwTempX, dwTempY - 1] = true;
                            index--;

                            Vector2 t_vte = new Vector2(dwTempX, dwTempY - 1);
                            if (!m_list.Contains(t_vte))//判断新生成的cube是否在列表 
                            {
                                m_list.Add(t_vte);
                            }
                        }
                    }
                    break;
                case 1:
                    if (dwTempX >= 1)
                    {
                        if (!m_arrbShowDoortemp[dwTempX - 1, dwTempY])
                        {
                            m_arrbShowDoortemp[dwTempX - 1, dwTempY] = true;
                            index--;
                            
                            Vector2 t_vte = new Vector2(dwTempX - 1, dwTempY);
                            if (!m_list.Contains(t_vte))//判断新生成的cube是否在列表 
                            {
                                m_list.Add(t_vte);
                            }
                        }
                    }
                    break;
                case 2:
                    // Down: y + 1, only when y is at most N - 2.
                    if (dwTempY <= m_NumberCubeJuzzle - 2)
                    {
                        if (!m_arrbShowDoortemp[dwTempX, dwTempY + 1])
                        {
                            m_arrbShowDoortemp[dwTempX, dwTempY + 1] = true;
                            index--;
                            
                            Vector2 t_vte = new Vector2(dwTempX, dwTempY + 1);
                            if (!m_list.Contains(t_vte))//判断新生成的cube是否在列表 
                            {
                                m_list.Add(t_vte);
                            }
                        }
                    }
                    break;
                case 3:
                    // Right: x + 1, only when x is at most N - 2.
                    if (dwTempX <= m_NumberCubeJuzzle - 2)
                    {
                        if (!m_arrbShowDoortemp[dwTempX + 1, dwTempY])
                        {
                            m_arrbShowDoortemp[dwTempX + 1, dwTempY] = true;
                            index--;
                            
                            Vector2 t_vte = new Vector2(dwTempX + 1, dwTempY);
                            if (!m_list.Contains(t_vte))//判断新生成的cube是否在列表 
                            {
                                m_list.Add(t_vte);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
            // Checked after every direction. Once all in-bounds neighbours of pos are filled, it
            // leaves the frontier so later picks cannot land on it.
            if (!IsCanShow(dwTempX, dwTempY))
            {
                //移除不可生成cube的区域
                m_list.Remove(pos);
            }
        }
        if (index > 0)
        {
            // Each call handles one frontier cell, so the recursion depth grows with the number of
            // cells placed.
            RandomPos();
        }
        else
        {
            // Row-major flatten: for N = 5, temp[2, 3] lands at index 2 * 5 + 3 = 13.
            for (int i = 0; i < m_arrbShowDoortemp.GetLength(0); i++)
            {
                for (int j = 0; j < m_arrbShowDoortemp.GetLength(1); j++)
                {
                    m_arrbShowDoor[i * m_NumberCubeJuzzle + j] = m_arrbShowDoortemp[i, j];
                }
            }
        }
    }

    /// <summary>
    /// True when any in-bounds four-way neighbour of (x, y) is still empty; a cell on the grid edge
    /// tests only its inside neighbours.
    /// </summary>
    bool IsCanShow(int x, int y)
    {
        if (y >= 1)
        {
            if (!m_arrbShowDoortemp[x, y - 1])
            {
                return true;
            }
        }
        if (x >= 1)
        {
            if (!m_arrbShowDoortemp[x - 1, y])
            {
                return true;
            }
        }
        if (y <= m_NumberCubeJuzzle - 2)
        {
            if (!m_arrbShowDoortemp[x, y + 1])
            {
                return true;
            }
        }
        if (x <= m_NumberCubeJuzzle - 2)
        {
            if (!m_arrbShowDoortemp[x + 1, y])
            {
                return true;
            }
        }
        return false;
    }

    //生成数组doorArr
    void CreateArrCubeJuzzle(bool[] tempCubeJuzzles)
    {
        // For odd N this is the exact middle (2 for N = 5); for even N it is the higher of the two
        // middle indices (2 for N = 4).
        int centreLocation = m_NumberCubeJuzzle / 2;
        // The first index is depth (0 to N - 1) and the second is the flat footprint index, so the
        // N×N×N puzzle is stored with two axes packed together.
        bool[,] doorArr = new bool[m_NumberCubeJuzzle, tempCubeJuzzles.Length];

        for (int i = 0; i < tempCubeJuzzles.Length; i++)
        {
            // Manhattan distance of footprint cell i from the centre cell. For N = 5, index 7 (row
            // 1, column 2) gives 0 + 1 = 1. It indexes GameData.m_arrdwProbabilityDir, so that
            // array needs at least 2 * centreLocation + 1 entries.
            int dwOffset = Mathf.Abs(centreLocation - i % m_NumberCubeJuzzle) + Mathf.Abs(centreLocation - i / m_NumberCubeJuzzle);
            
            if (tempCubeJuzzles[i])
            {
                // Every footprint cell gets the centre depth; the two loops below only extend the
                // run outward from it.
                doorArr[centreLocation, i] = true;
                // Walks from the centre toward depth 0. The first failed roll ends the walk, so
                // filled depths stay contiguous with the centre.
                for(int k = centreLocation - 1; k >= 0; k--)
                {
                    if(centreLocation == k)
                    {
                        continue;
                    }
                    
                    int t_dwProbability = GameData.m_arrdwProbability[Mathf.Abs(k - centreLocation)];
                    int t_dwProbabilityDir = GameData.m_arrdwProbabilityDir[dwOffset];
                    // Random.Range with ints returns 0 to p - 1, so t_rand % p == 0 only when
                    // t_rand is 0: a 1 in p chance. An entry of 1 always passes.
                    int t_rand = Random.Range(0, t_dwProbability);              //判断生成的概率值
                    int t_randDir = Random.Range(0, t_dwProbabilityDir);        //判断生成的概率的方向值
                    // The centre footprint cell (offset 0) skips the direction roll, so its run
                    // depends only on the depth probabilities.
                    if (t_rand % t_dwProbability == 0 && (dwOffset == 0 ? true : t_randDir % t_dwProbabilityDir == 0))
                    {
                        doorArr[k, i] = true;
                    }
                    else
                    {
                        doorArr[k, i] = false;
                        break;
                    }
                }

                // Same walk, toward depth N - 1.
                for (int k = centreLocation + 1; k < m_NumberCubeJuzzle; k++)
                {
                    if(centreLocation == k)
                    {
                        continue;
                    }
                    
                    int t_dwProbability = GameData.m_arrdwProbability[Mathf.Abs(k - centreLocation)];
                    int t_dwProbabilityDir = GameData.m_arrdwProbabilityDir[dwOffset];
                    int t_rand = Random.Range(0, t_dwProbability);              //判断生成的概率值
                    int t_randDir = Random.Range(0, t_dwProbabilityDir);        //判断生成的概率的方向值
                    
                    if (t_rand % t_dwProbability == 0 && (dwOffset == 0 ? true : t_randDir % t_dwProbabilityDir == 0))
                    {
                        doorArr[k, i] = true;
                    }
                    else
                    {
                        doorArr[k, i] = false;
                        break;
                    }
                }
            }
        }

        // A fresh parent is made at 10 units along negative z; CreateCube places the cubes
        // relative to it, so the puzzle is centred on that point.
        GameObject cubeParentDir = new GameObject("CubeParent");
        m_trsCubeParent = cubeParentDir.transform;
        m_trsCubeParent.position = new Vector3(0, 0, -10);
        CreateCube(doorArr, cubeParentDir);
    }


    // Update is called once per frame
    void Update()
    {
        if (NibiruController.Instance.IsOnClickLeft() || NibiruController.Instance.IsOnClickRight())
        {
            // Left wins when both are reported. The camera keeps its y, z is forced to 13, and
            // MoveTowards glides it at most 5 units per second toward x = 3, -3 or 0.
            if (NibiruController.Instance.IsOnClickLeft())
                mainCamera.transform.position = Vector3.MoveTowards(mainCamera.transform.position, new Vector3(3, mainCamera.transform.position.y, 13), Time.deltaTime * 5);
            else
                mainCamera.transform.position = Vector3.MoveTowards(mainCamera.transform.position, new Vector3(-3, mainCamera.transform.position.y, 13), Time.deltaTime * 5);
        }
        else
            mainCamera.transform.position = Vector3.MoveTowards(mainCamera.transform.position, new Vector3(0, mainCamera.transform.position.y, 13), Time.deltaTime * 5);
    }

    /// <summary>
    /// Turns m_trsCubeParent 90 degrees about world up over 15 frames, with isCanRot false
    /// meanwhile. Each frame rebuilds the rotation from the saved start, so no error accumulates.
    /// </summary>
    IEnumerator OnLeft()
    {
		isCanRot = false;

		Quaternion temp = m_trsCubeParent.rotation;
        float index = 0;
        // The exact float comparison ends the loop because MoveTowards returns the target itself
        // once it is within one step.
        while (index != 90)
        {
            yield return new WaitForEndOfFrame();
            index = Mathf.MoveTowards(index, 90, speed);
            m_trsCubeParent.rotation = Quaternion.AngleAxis(index, Vector3.up) * temp;
        }
        
        isCanRot = true;
    }

    /// <summary>
    /// As OnLeft, but about negative world up.
    /// </summary>
    IEnumerator OnRight()
    {
        isCanRot = false;
        
        Quaternion temp = m_trsCubeParent.rotation;
        float index = 0;
        while (index != 90)
        {
            yield return new WaitForEndOfFrame();
            index = Mathf.MoveTowards(index, 90, speed);
            m_trsCubeParent.rotation = Quaternion.AngleAxis(index, -Vector3.up) * temp;
        }
        
        isCanRot = true;
    }

    /// <summary>
    /// Quarter turn about negative world right.
    /// </summary>
    IEnumerator OnUp()
    {
        isCanRot = false;
        
        Quaternion temp = m_trsCubeParent.rotation;
        float index = 0;
        while (index != 90)
        {
            yield return new WaitForEndOfFrame();
            index = Mathf.MoveTowards(index, 90, speed);
            m_trsCubeParent.rotation = Quaternion.AngleAxis(index, -Vector3.right) * temp;
        }
        
        isCanRot = true;
    }

    /// <summary>
    /// Quarter turn about world right.
    /// </summary>
    IEnumerator OnDown()
    {
        isCanRot = false;

        Quaternion temp = m_trsCubeParent.rotation;
        float index = 0;
        while (index != 90)
        {
            yield return new WaitForEndOfFrame();
            index = Mathf.MoveTowards(index, 90, speed);
            m_trsCubeParent.rotation = Quaternion.AngleAxis(index, Vector3.right) * temp;
        }
        
        isCanRot = true;
    }

    /// <summary>
    /// Unpacks the [depth, flat] array into positions: column j % N becomes x, row j / N becomes a
    /// negated y so row 0 sits on top, and depth i becomes z.
    /// </summary>
    void CreateCube(bool[,] _bArrTempCubejuzzle, GameObject objParent)
    {
        for (int i = 0; i < _bArrTempCubejuzzle.GetLength(0); i++)
        {
            for (int j = 0; j < _bArrTempCubejuzzle.GetLength(1); j++)
            {
                if (_bArrTempCubejuzzle[i, j])
                {
                    
                    GameObject cube = Instantiate(cubePrefab);
                    // The name encodes depth and flat index, for example cube2_13.
                    cube.name = "cube" + i + "_" + j;
                    //cube配置到cube容器上面
                    cube.transform.parent = objParent.transform;

                     // The half-cell shift centres even grids: for N = 4, columns 0 to 3 map to
                     // -1.5, -0.5, 0.5, 1.5, while for N = 5 they map to -2 to 2.
                     float halfCell = (m_NumberCubeJuzzle % 2 == 0) ? 0.5f : 0;

                    cube.transform.localPosition = new Vector3((j % m_NumberCubeJuzzle)
                        - m_NumberCubeJuzzle / 2 + halfCell, -((j / m_NumberCubeJuzzle)
                        - m_NumberCubeJuzzle / 2 + halfCell), (i % m_NumberCubeJuzzle)
                        - m_NumberCubeJuzzle / 2 + halfCell);
                }
            }
        }
    }

    /// <summary>
    /// ToLeft undoes ToRight and ToUp undoes ToDown, each a quarter turn of the grid.
    /// </summary>
    public bool[,] ToLeft(bool[,] m_bArrCubeJuzzle)
    {
        //左 ↑→↓↔
        bool[,] m_bArrTemp = new bool[m_bArrCubeJuzzle.GetLength(0), m_bArrCubeJuzzle.GetLength(1)];

        // Only filled cells are written, since the new array starts all false; cell (depth d, row
        // r, column c) goes to (N - 1 - c, r, d).
        for (int i = 0; i < m_bArrCubeJuzzle.GetLength(0); i++)
        {
            for (int j = 0; j < m_bArrCubeJuzzle.GetLength(1); j++)
            {
                if (m_bArrCubeJuzzle[i, j])
                {
                    // The new depth is the mirrored old column; the new column is the old depth,
                    // and the row is kept.
                    int x = m_NumberCubeJuzzle - 1 - j % m_NumberCubeJuzzle;
                    int y = j / m_NumberCubeJuzzle * m_NumberCubeJuzzle + i;
                    m_bArrTemp[x, y] = true;
                }
            }
        }
        // The input is only read; callers get a fresh array.
        return m_bArrTemp;
    }

    public bool[,] ToRight(bool[,] m_bArrCubeJuzzle)
    {
        //右 ↓→↑↔
        bool[,] m_bArrTemp = new bool[m_bArrCubeJuzzle.GetLength(0), m_bArrCubeJuzzle.GetLength(1)];

        for (int i = 0; i < m_bArrCubeJuzzle.GetLength(0); i++)
        {
            for (int j = 0; j < m_bArrCubeJuzzle.GetLength(1); j++)
            {
                if (m_bArrCubeJuzzle[i, j])
                {
                    // Maps (d, r, c) to (c, r, N - 1 - d); for N = 5, (0, 1, 4) goes to depth 4 at
                    // flat index 9.
                    int x = j % m_NumberCubeJuzzle;
                    int y = m_NumberCubeJuzzle - 1 - i % m_NumberCubeJuzzle + j / m_NumberCubeJuzzle * m_NumberCubeJuzzle;
                    m_bArrTemp[x, y] = true;
                }
            }
        }
        return m_bArrTemp;
    }

    public bool[,] ToUp(bool[,] m_bArrCubeJuzzle)
    {
        //上 ←↓→↑
        bool[,] m_bArrTemp = new bool[m_bArrCubeJuzzle.GetLength(0), m_bArrCubeJuzzle.GetLength(1)];

        for (int i = 0; i < m_bArrCubeJuzzle.GetLength(0); i++)
        {
            for (int j = 0; j < m_bArrCubeJuzzle.GetLength(1); j++)
            {
                if (m_bArrCubeJuzzle[i, j])
                {
                    // Maps (d, r, c) to (N - 1 - r, d, c), keeping the column; for N = 5, (1, 0,
                    // 3) goes to depth 4 at flat index 8.
                    int x = m_NumberCubeJuzzle - 1 - j / m_NumberCubeJuzzle;
                    int y = i % m_NumberCubeJuzzle * m_NumberCubeJuzzle + j % m_NumberCubeJuzzle;
                    m_bArrTemp[x, y] = true;
                }
            }
        }
        return m_bArrTemp;
    }

    public bool[,] ToDown(bool[,] m_bArrCubeJuzzle)
    {
        //下 ↑←↓→,
        bool[,] m_bArrTemp = new bool[m_bArrCubeJuzzle.GetLength(0), m_bArrCubeJuzzle.GetLength(1)];

        for (int i = 0; i < m_bArrCubeJuzzle.GetLength(0); i++)
        {
            for (int j = 0; j < m_bArrCubeJuzzle.GetLength(1); j++)
            {
                if (m_bArrCubeJuzzle[i, j])
                {
                    // Maps (d, r, c) to (r, N - 1 - d, c), keeping the column.
                    int x = j / m_NumberCubeJuzzle;
                    int y = (m_NumberCubeJuzzle - 1 - i) * m_NumberCubeJuzzle + j % m_NumberCubeJuzzle;
                    m_bArrTemp[x, y] = true;
                }
            }
        }
        return m_bArrTemp;
    }
}
