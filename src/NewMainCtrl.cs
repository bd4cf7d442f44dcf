using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Oculus.Platform;

/// <summary>
/// main UI ctrl
/// main logic ctrl
/// </summary>
public class NewMainCtrl : MonoBehaviour {

    /// <summary>
    /// main UI ctrl
    /// </summary>
    public MainUICtrl m_CMainUICtrl = null;

    /// <summary>
    /// the current gate number
    /// </summary>
    public int m_dwCurrGate = 1;

    /// <summary>
    /// the current level
    /// </summary>
    public int m_dwCurrLevel=1;

    /// <summary>
    /// the number of cubes on one line in all six facees
    /// </summary>
    public int m_NumberCubeJuzzle = 5;

    //This is cube map,is used to check that whether you can place a cube at a point
    public bool[,] m_arrbShowCubes;
    //This is temp cube map,It is used to make a random probability
    public CubePos[,] m_arrbTempCubes;

    public GameObject cubePrefab;

    /// <summary>
    /// the game objects parent
    /// </summary>
    public GameObject m_objCubeParent;

    private int m_dwMaxDis;

    public CreateDoorMesh m_CCreateDoorMesh = null;

	/// <summary>
	/// the success visual effect
	/// </summary>
	public ParticleSystem m_effSuccess = null;

	/// <summary>
	/// the failed visual effect
	/// </summary>
	public ParticleSystem m_effFailed = null;

    /// <summary>
    ///current level info
    /// </summary>
    public LevelStaticInfo m_CCurrLevelStaticInfo = null;
    
    /// <summary>
    /// the number of current cube
    /// </summary>
    [HideInInspector]
    public int m_dwCurrCubeNumber = 0;

    /// <summary>
    /// the number of operate turn
    /// </summary>
    [HideInInspector]
    public int m_dwTurnNumber = 0;

    /// <summary>
    /// the speed of the rotation
    /// </summary>
    private float speed = 6f;

    private bool isCanRot = true;

    /// <summary>
    /// whether rotation
    /// </summary>
    private bool isMove = false;

    /// <summary>
    /// whether a turn is running
    /// </summary>
    private bool isRot = false;

    /// <summary>
    /// return time count
    /// </summary>
    private float m_dwBackTime=0;
	/// <summary>
	/// The ovr camera.
	/// </summary>
	public OVRCameraRig ovrCamera;
	/// <summary>
	/// Gets the hit.
	/// </summary>
	public RaycastHit hit;

	/// <summary>
	/// the count down
	/// </summary>
	[HideInInspector]
	public int m_dwCountDown=GameData.COUNTDOWN_TIME;

    /// <summary>
    /// set return start
    /// </summary>
    private bool isBack = false;
	/// <summary>
	/// whether can pass
	/// </summary>
	private bool m_bCanPass = false; 

    private bool isSTUp = true;

    /// <summary>
    /// start
    /// </summary>
    void Start()
    {
		// Created at runtime, so every cube spawned below lives under this one object and is
		// moved, rotated and hidden together with it.
		m_objCubeParent = new GameObject("CubeParent");
        CubeController.Instance.StartZero();

        // The level chosen before this scene loaded; Init reads its static info, so this must be
        // set first.
        m_dwCurrLevel = GameData.selectLeve;

        // The UI is initialised before Init, which pushes level, gate and counters into it through
        // InitUI.
        m_CMainUICtrl.Init();
        
        Init();
        if (GameData.m_gameMode == m_eGameMode.m_eAdvancedMode)
        {
            InitCountDown();
        }
        MusicContrl.GetInstance().PlayMusic("gamebg");
        isMove = false;
    }

    /// <summary>
    /// Init Game
    /// </summary>
    private void Init()
    {
        // In master mode the grid size is fixed below, but the initial cube count, gate limit and
        // cubes added per pass still come from this level's info.
        m_CCurrLevelStaticInfo = CoreStaticDataManager.instance.GetLevelStaticInfoByLevel(m_dwCurrLevel);

        m_NumberCubeJuzzle = GameData.m_gameMode == m_eGameMode.m_eMasterMode ? 9 : m_CCurrLevelStaticInfo.m_dwWidth;

        // Grid layout: the first index is depth (z) and the second packs a face cell as row * N +
        // column. For N = 5 that is a 5 x 25 array covering 125 cells.
        m_arrbShowCubes = new bool[m_NumberCubeJuzzle, m_NumberCubeJuzzle * m_NumberCubeJuzzle];
        m_arrbTempCubes = new CubePos[m_NumberCubeJuzzle, m_NumberCubeJuzzle * m_NumberCubeJuzzle];
        
        // Largest Manhattan distance from the centre cell. For N = 5: 5 / 2 = 2 by integer
        // division, times 3 axes = 6.
        m_dwMaxDis = m_NumberCubeJuzzle / 2 * 3;

        // InitCubePos must run before UpdateCubePos, which only updates existing entries and never
        // sets their distance.
        InitCubePos();
        UpdateCubePos();

        m_dwCurrCubeNumber = 0;
        m_dwTurnNumber = 0;

        for (int i = 0; i < m_CCurrLevelStaticInfo.m_dwInitCube; i++)
        {
            CreateCube();
        }

        m_CCreateDoorMesh.CreateDoor(this);

		// Recomputed here because the door has just been rebuilt for the new cube layout.
		m_bCanPass = IsCanPass ();

        InitUI();
    }

    /// <summary>
    /// init UI
    /// </summary>
    private void InitUI()
    {
        m_CMainUICtrl.SetLevel(m_dwCurrLevel);
        m_CMainUICtrl.SetGate(m_dwCurrGate);
        m_CMainUICtrl.SetGateMax(m_CCurrLevelStaticInfo.m_dwGate);
        m_CMainUICtrl.SetAccuracy(m_dwTurnNumber);
        m_CMainUICtrl.SetCubeNum(m_dwCurrCubeNumber);
    }

    /// <summary>
    /// create a cube
    /// </summary>
    public void CreateCube()
    {
        //whether the current cube number reach the max cube number
        if (m_dwCurrCubeNumber < m_NumberCubeJuzzle * m_NumberCubeJuzzle * m_NumberCubeJuzzle)
        {
            // Picks an empty cell that touches the cluster, or the centre cell if the grid is
            // empty.
            CubePos cubePos = GetCube();

	        GameObject obj = CubeController.Instance.GetCube();
			obj.name = "cube:" + m_dwCurrCubeNumber;
			obj.transform.parent = m_objCubeParent.transform;

			// For an even N the cells sit half a unit off the integer grid, so the cluster stays
			// centred on its parent. For N = 4 the x positions run 1.5, 0.5, -0.5, -1.5. For N = 5
			// they run 2 to -2.
			float halfCell =m_NumberCubeJuzzle%2==0?0.5f:0;

            //Set the position of the cube.
			obj.transform.position = new Vector3(m_NumberCubeJuzzle / 2 - cubePos.m_dwJ % m_NumberCubeJuzzle-halfCell, m_NumberCubeJuzzle / 2 - cubePos.m_dwJ / m_NumberCubeJuzzle-halfCell, m_NumberCubeJuzzle / 2 -cubePos.m_dwI%m_NumberCubeJuzzle-halfCell);

			obj.transform.localRotation = Quaternion.identity;

            //let the point is true
            m_arrbShowCubes[cubePos.m_dwI, cubePos.m_dwJ] = true;
            m_dwCurrCubeNumber++;

            //update the map
            UpdateCubePos();
        }
    }
		
    /// <summary>
    /// Update
    /// </summary>
    void Update()
    {
		// isCanRot blocks a new turn while a rotation or move coroutine is running or while the
		// cluster is hidden. Without it, overlapping coroutines would corrupt the grid.
		if (OVRInput.GetDown (OVRInput.RawButton.DpadLeft, OVRInput.Controller.Active) && isCanRot) {
			StartCoroutine ("OnLeft");
		} else if (OVRInput.GetDown (OVRInput.RawButton.DpadRight, OVRInput.Controller.Active) && isCanRot) {
			StartCoroutine ("OnRight");
		} else if (OVRInput.GetDown (OVRInput.RawButton.DpadUp, OVRInput.Controller.Active) && isCanRot) {
			StartCoroutine ("OnUp");
		} else if (OVRInput.GetDown (OVRInput.RawButton.DpadDown, OVRInput.Controller.Active) && isCanRot) {
			StartCoroutine ("OnDown");
		} else if (OVRInput.GetDown (OVRInput.RawButton.Start, OVRInput.Controller.Active)) {
			//判断是否按到UI
			bool tResult = Physics.Raycast (ovrCamera.centerEyeAnchor.position, ovrCamera.centerEyeAnchor.forward,out hit,100f,1<<LayerMask.NameToLayer("UI"));

			if (tResult) {
				if (hit.collider.name == "btn_ok" && isCanRot) {
					AudioContrl.GetInstance().PlayAudio("Click");
					StartCoroutine (MoveCube ());
				} else if (hit.collider.name == "btn_display and hide") {
					AudioContrl.GetInstance().PlayAudio("Click");
                        // Hiding is refused during a move or a turn. Rotation is allowed only while
                        // the cluster is visible.
                        if (!isMove && !isRot)
                        {
                            m_objCubeParent.SetActive(!m_objCubeParent.activeSelf);
                            isCanRot = m_objCubeParent.activeSelf;
                        }
				}
			}

		} else if (Input.GetButtonDown ("Cancel")) {
			m_dwBackTime = Time.time;
			isBack = true;
		} else if (Input.GetButton ("Cancel") && isBack) {
			// Holding Back for more than 0.75 s opens the platform menu. A shorter press leaves to
			// the menu scene when released.
			if (Time.time - m_dwBackTime > 0.75f) {
            //如果返回键一直处于按下状态 调出三星系统菜单 安卓头戴
            OVRManager.PlatformUIGlobalMenu();
            isBack = false;
			}
		} else if (Input.GetButtonUp ("Cancel") && isBack) {
			isBack = false;
			if (Time.time - m_dwBackTime < 0.75f) {
				SceneManager.LoadScene ("scenes_show");
			}
		}
    }

	/// <summary>
	/// move the cubes through the door and handle the result
	/// </summary>
	private IEnumerator MoveCube(){
	
        if (GameData.m_gameMode == m_eGameMode.m_eAdvancedMode)
        {
            // Stops the timer so it cannot fire MoveCube again while this move is running.
            CancelInvoke("CountDown");
        }
        isMove = true;
        // A turn still running when the time runs out is let finish, so the cluster is judged and
        // sent as it then stands.
        while (isRot)
        {
            yield return new WaitForEndOfFrame();
        }

        // Both flags stay set until the whole move finishes; a failure never clears them, because
        // the scene is left.
        isCanRot = false;
        if (m_bCanPass)
        {
            AudioContrl.GetInstance().PlayAudio("Success");
            m_effSuccess.Play();
        }
        else
        {
            AudioContrl.GetInstance().PlayAudio("Failed");
            m_effFailed.Play();
        }
		// Flies the cluster through the wall at 10 units per second until it reaches z = -12.
		while (m_objCubeParent.transform.position.z > -12) {
			yield return new WaitForEndOfFrame ();
			m_objCubeParent.transform.position = Vector3.MoveTowards (m_objCubeParent.transform.position, new Vector3 (0, 0, -12), Time.deltaTime * 10);
		}

		if (!m_bCanPass) {
			yield return new WaitForSeconds (1);
			if (GameData.m_gameMode == m_eGameMode.m_eMasterMode) {
				//if a master mode game over, we should save the data to the server
                        if (NetworkReachability.NotReachable != UnityEngine.Application.internetReachability)
                        {
                            // More cubes always rank higher; for equal cubes, fewer turns rank
                            // higher. For example, 12 cubes and 40 turns give 12,999,959. The turn
                            // count is capped at 999999 so it never borrows from the cube part.
                            // The master grid of 9 gives at most 729 cubes, so the score stays
                            // within int range.
                            int score = m_dwCurrCubeNumber * 1000000 + 999999 - Mathf.Min(m_dwTurnNumber, 999999);
                            // The turn count goes along as text in the entry's extra data.
                            Oculus.Platform.Leaderboards.WriteEntry("HighScore", score, System.Text.Encoding.Default.GetBytes(m_dwTurnNumber.ToString()), false)
				.OnComplete(delegate(Oculus.Platform.Message<bool> msg) {
                        if (msg.IsError)
                        {
                            // On error the scene is kept so the player can read the tip and return
                            // manually.
                            TipsMessager.Instance.Show("Failed to post high score,Please click 'Return'", eTipsType.Error, eTipsDestroy.UDestory);
                        }
                        else
                        {
                            SceneManager.LoadScene("scenes_show");
                        }
                    });
				} else {
					SceneManager.LoadScene ("scenes_show");
				}
			} else {
				SceneManager.LoadScene ("scenes_show");
			}
		} else {
	        yield return new WaitForSeconds(0.1f);
	        
	        
			// Respawns the cluster behind the wall at z = 19 and brings it back to the origin.
			m_objCubeParent.transform.position = new Vector3 (0, 0, 19);
			while(m_objCubeParent.transform.position.z>0) {
	            yield return new WaitForEndOfFrame();
				m_objCubeParent.transform.position = Vector3.MoveTowards(m_objCubeParent.transform.position,Vector3.zero,Time.deltaTime*10);
			}
		    //add the new cube
			if (m_bCanPass) {
				if (GameData.m_gameMode == m_eGameMode.m_eMasterMode) {
					// Master mode adds exactly one cube per pass and counts every pass as a new
					// level. Gates are not used here.
					CreateCube ();
					m_dwCurrLevel++;
					m_dwCurrGate = 0;
	                // Past level 688 master mode ends. The coroutine exits with the flags still
	                // set, so input stays blocked.
	                if (m_dwCurrLevel > 688)
	                {
	                    RankingProperty rp = new RankingProperty("tempName", m_dwCurrCubeNumber, m_dwTurnNumber);
	                    bool isHighScore = GameData.IsNewHighSocre(rp);
	                    if (isHighScore)
	                    {
	                        NibiruKeyBoard.Instance.Open();
	                    }
	                    yield break;
	                }
				} else {
					for (int i = 0;i<m_CCurrLevelStaticInfo.m_dwOnceAddCube;i++){
						CreateCube();
					}
					m_dwCurrGate++;
					// The turn count restarts for each gate outside master mode.
					m_dwTurnNumber=0;
	                if (m_dwCurrGate > m_CCurrLevelStaticInfo.m_dwGate)
	                {
						// Level 9 is treated as the last level; finishing it returns to the menu
						// without saving.
						if(m_dwCurrLevel==9)
						{
							SceneManager.LoadScene("scenes_show");
							yield break;
						}
						else
						{
							m_dwCurrLevel++;
					        m_dwCurrGate = 1;
					        // The level being entered is saved, so the stored value is the highest
					        // level unlocked.
					        SaveData(m_dwCurrLevel);
					    	CubeController.Instance.Reset();
					        // Init rebuilds the grid for the new level's size and cube count,
					        // discarding the grown cluster. Pooled cubes are reset first.
					        Init();
						}
					  
	                }
	                if (GameData.m_gameMode == m_eGameMode.m_eAdvancedMode)
	                {
	                    // Every new gate in advanced mode restarts the 60 s timer.
	                    InitCountDown();
	                }
				}
			}

	        InitUI();
	        // Cleared while the door is rebuilt, then recomputed for the new door.
	        m_bCanPass = false;
			m_CCreateDoorMesh.CreateDoor(this);		
	        m_bCanPass = IsCanPass();
			
	        isCanRot = true;
	        isMove = false;
    	}
        
	}

    /// <summary>
    /// init count down
    /// </summary>
    private void InitCountDown()
    {
        // Cancelled first so repeated calls never stack several timers.
        CancelInvoke("CountDown");

		m_dwCountDown = GameData.COUNTDOWN_TIME;

        // First tick after 1 s, then once per second.
        InvokeRepeating("CountDown", 1, 1);
    }

    /// <summary>
    /// count down
    /// </summary>
    private void CountDown()
    {
        m_dwCountDown--;
		m_CMainUICtrl.SetCountDown(m_dwCountDown);
        // When time runs out the cluster is forced visible and sent at the wall as it stands once
        // any running turn has ended.
        if (m_dwCountDown == 0)
        {
            m_objCubeParent.SetActive(true);
			StartCoroutine(MoveCube());
        }
    }

    /// <summary>
    /// on left
    /// </summary>
    /// <returns></returns>
    private IEnumerator OnLeft()
    {
        // The grid is updated only after the animation, so the pass result always matches the
        // settled pose.
        isCanRot = false;
        isRot = true;

        Quaternion temp = m_objCubeParent.transform.rotation;
        AudioContrl.GetInstance().PlayAudio("Roll1");
        float i = 0;
        // MoveTowards clamps to its target, so i reaches exactly 90 and the exact comparison ends.
        // With a speed of 6 this takes 15 frames.
        while (i != 90f)
        {
            yield return new WaitForEndOfFrame();
            i = Mathf.MoveTowards(i, 90f, speed);
            // The rotation is applied relative to the pose at the start, so rounding errors do not
            // build up across frames.
            m_objCubeParent.transform.rotation = Quaternion.AngleAxis(i, Vector3.up) * temp;
        }

        // The grid mapping must turn the same way as the visual rotation above, or the pass checks
        // drift from what is shown.
        m_arrbShowCubes = ToLeft(m_arrbShowCubes);
        UpdateCubePos();
		m_bCanPass = IsCanPass ();
        SetTurn();
        isCanRot = true;
        isRot = false;
    }
   
	private IEnumerator OnRight()
    {
        isCanRot = false;
        isRot = true;
        Quaternion temp = m_objCubeParent.transform.rotation;
        AudioContrl.GetInstance().PlayAudio("Roll1");
        float i = 0;
        while (i != 90f)
        {
            yield return new WaitForEndOfFrame();
            i = Mathf.MoveTowards(i, 90f, speed);
            m_objCubeParent.transform.rotation = Quaternion.AngleAxis(i, -Vector3.up) * temp;
        }
        m_arrbShowCubes = ToRight(m_arrbShowCubes);
        UpdateCubePos();
        SetTurn();
		m_bCanPass = IsCanPass();
        isCanRot = true;
        isRot = false;
    }
    
	private IEnumerator OnUp()
    {
        isCanRot = false;
        isRot = true;
        Quaternion temp = m_objCubeParent.transform.rotation;
        AudioContrl.GetInstance().PlayAudio("Roll1");
        float i = 0;
        while (i != 90f)
        {
            yield return new WaitForEndOfFrame();
            i = Mathf.MoveTowards(i, 90f, speed);
            m_objCubeParent.transform.rotation = Quaternion.AngleAxis(i, -Vector3.right) * temp;
        }
        m_arrbShowCubes = ToUp(m_arrbShowCubes);
        UpdateCubePos();
        SetTurn();
		m_bCanPass = IsCanPass ();
        isCanRot = true;
        isRot = false;
    }

    private IEnumerator OnDown()
    {
        isCanRot = false;
        isRot = true;
        Quaternion temp = m_objCubeParent.transform.rotation;
        AudioContrl.GetInstance().PlayAudio("Roll1");
        float i = 0;
        while (i != 90f)
        {
            yield return new WaitForEndOfFrame();
            i = Mathf.MoveTowards(i, 90f, speed);
            m_objCubeParent.transform.rotation = Quaternion.AngleAxis(i, Vector3.right) * temp;
        }

        m_arrbShowCubes = ToDown(m_arrbShowCubes);
        UpdateCubePos();
		m_bCanPass = IsCanPass();
        SetTurn();
        isCanRot = true;
        isRot = false;
    }

    /// <summary>
    /// set the turn
    /// </summary>
    private void SetTurn()
    {
        // Beginner mode never counts turns, so its displayed turn count stays 0.
        if (GameData.m_gameMode != m_eGameMode.m_eBeginnerMode)
        {
            m_dwTurnNumber++;
            m_CMainUICtrl.SetAccuracy(m_dwTurnNumber);
        }
    }

    /// <summary>
    /// check that the door can pass in the current status
    /// </summary>
    /// <returns>
    /// pass:return true
    /// </returns>
    private bool IsCanPass()
    {
        // The door array is indexed by face cell j. A cube at any depth in a closed cell blocks
        // the pass. An empty grid always passes.
        for (int j = 0; j < m_CCreateDoorMesh.m_arrDoor.Length; j++)
        {
            if (!m_CCreateDoorMesh.m_arrDoor[j])
            {
                for (int i = 0; i < m_arrbShowCubes.GetLength(0); i++)
                {
                    if (m_arrbShowCubes[i, j])
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// check is the cube can create in this position
    /// </summary>
    /// <param name="i"></param>
    /// <param name="j"></param>
    /// <returns>
    /// yes:return true
    /// no:return false
    /// </returns>
    public bool IsCanCreateCube(int i, int j)
    {
        if (m_arrbShowCubes[i, j])
        {
            return false;
        }
        // The centre cell is always allowed when it is empty; it seeds an empty grid.
        if (i == m_NumberCubeJuzzle / 2 && j / m_NumberCubeJuzzle == m_NumberCubeJuzzle / 2 && j % m_NumberCubeJuzzle == m_NumberCubeJuzzle / 2)
        {
            return true;
        }
        if (i > 0 && m_arrbShowCubes[i - 1, j])
        {
            return true;
        }
        if (i < m_NumberCubeJuzzle - 1 && m_arrbShowCubes[i + 1, j])
        {
            return true;
        }
        // The column and row checks stop a neighbour lookup from wrapping into the next or
        // previous row of the packed index.
        if (j % m_NumberCubeJuzzle != 0 && m_arrbShowCubes[i, j - 1])
        {
            return true;
        }
        if (j % m_NumberCubeJuzzle != m_NumberCubeJuzzle - 1 && m_arrbShowCubes[i, j + 1])
        {
            return true;
        }
        if (j / m_NumberCubeJuzzle != 0 && m_arrbShowCubes[i, j - m_NumberCubeJuzzle])
        {
            return true;
        }
        if (j / m_NumberCubeJuzzle != m_NumberCubeJuzzle - 1 && m_arrbShowCubes[i, j + m_NumberCubeJuzzle])
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// get a cube in the temp cube by the probability
    /// </summary>
    /// <returns></returns>
    public CubePos GetCube()
    {
        CubePos cube = null;
        int i = 0;
        // Searches from distance 0 outward. A non-empty distance is taken with chance 1 / max from
        // the probability table, or always when exactly 6 cells are free there. Otherwise the next
        // distance is tried, wrapping back to 1, not 0.
        while (cube==null)
        {
            List<CubePos> list = GetCubeByDis(i);
            if (list.Count > 0)
            {
                int max = GameData.m_arrdwProbabilityDir[i];
                int dir = UnityEngine.Random.Range(0, max);
                // dir is in [0, max), so dir % max == 0 only when dir is 0.
                if (dir % max == 0 || list.Count==6)
                {
                    cube = list[UnityEngine.Random.Range(0, list.Count)];
                }
                else
                {
                    i++;
                    if (i > m_dwMaxDis)
                        i = 1;
                }
            }
            else
            {
                i++;
                if (i > m_dwMaxDis)
                    i = 1;
            }
        }
        return cube;
    }

    /// <summary>
    /// get the cube array by the distance
    /// </summary>
    /// <param name="dis"></param>
    /// <returns></returns>
    public List<CubePos> GetCubeByDis(int dis)
    {
        List<CubePos> list = new List<CubePos>();
        for (int i = 0; i < m_arrbTempCubes.GetLength(0); i++)
        {
            for (int j = 0; j < m_arrbTempCubes.GetLength(1); j++)
            {
                // Only cells already marked creatable by UpdateCubePos qualify.
                if (m_arrbTempCubes[i, j].m_dwDistance == dis && m_arrbTempCubes[i, j].m_bCanCreateCube)
                {
                    list.Add(m_arrbTempCubes[i, j]);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Init the Temp cube map
    /// </summary>
    public void InitCubePos()
    {
        int range = m_NumberCubeJuzzle / 2;

        for (int i = 0; i < m_arrbShowCubes.GetLength(0); i++)
        {
            for (int j = 0; j < m_arrbShowCubes.GetLength(1); j++)
            {

                // Manhattan distance from the centre cell. For N = 5, the cell at column 0, row 0,
                // depth 0 scores 2 + 2 + 2 = 6.
                int dis = Mathf.Abs(range - j % m_NumberCubeJuzzle) + Mathf.Abs(range - j / m_NumberCubeJuzzle) + Mathf.Abs(range - i);

                // Only the centre cell starts as creatable; UpdateCubePos sets the rest from the
                // grid.
                CubePos cubePos = new CubePos(dis, i, j, dis==0);

                m_arrbTempCubes[i, j] = cubePos;

            }
        }
    }

    /// <summary>
    /// updaet the temp cube map
    /// </summary>
    public void UpdateCubePos()
    {
        for (int i = 0; i < m_arrbShowCubes.GetLength(0); i++)
        {
            for (int j = 0; j < m_arrbShowCubes.GetLength(1); j++)
            {

                // Rebuilds every cell's creatable flag from the current grid; the distances set at
                // init are kept.
                if (!m_arrbShowCubes[i, j] && IsCanCreateCube(i, j))
                {
                    m_arrbTempCubes[i, j].Set(i, j, true);
                }
                else
                {
                    m_arrbTempCubes[i, j].Set(i, j, false);
                }

            }
        }
    }

    /// <summary>
    /// rotate the cube array left
    /// </summary>
    /// <param name="m_bArrCubeJuzzle">the array witch will be roated</param>
    /// <returns> the array which rotated left</returns>
    public bool[,] ToLeft(bool[,] m_bArrCubeJuzzle)
    {
        // Each rotation writes into a fresh array, so moved cubes never overwrite cells still to
        // be read.
        bool[,] arr = new bool[m_bArrCubeJuzzle.GetLength(0), m_bArrCubeJuzzle.GetLength(1)];
        for (int i = 0; i < m_bArrCubeJuzzle.GetLength(0); i++)
        {
            for (int j = 0; j < m_bArrCubeJuzzle.GetLength(1); j++)
            {
                if (m_bArrCubeJuzzle[i, j])
                {
                    int x = m_NumberCubeJuzzle - 1 - j % m_NumberCubeJuzzle;
                    int y = j / m_NumberCubeJuzzle * m_NumberCubeJuzzle + i;

                    arr[x, y] = true;
                }
            }
        }

        return arr;
    }

    /// <summary>
    /// rotate the cube array right
    /// </summary>
    /// <param name="m_bArrCubeJuzzle">the array witch will be roated</param>
    /// <returns> the array which rotated right</returns>
    public bool[,] ToRight(bool[,] m_bArrCubeJuzzle)
    {
        bool[,] arr = new bool[m_bArrCubeJuzzle.GetLength(0), m_bArrCubeJuzzle.GetLength(1)];
        for (int i = 0; i < m_bArrCubeJuzzle.GetLength(0); i++)
        {
            for (int j = 0; j < m_bArrCubeJuzzle.GetLength(1); j++)
            {
                if (m_bArrCubeJuzzle[i, j])
                {
                    int x = j % m_NumberCubeJuzzle;
                    int y = m_NumberCubeJuzzle - 1 - i % m_NumberCubeJuzzle + j / m_NumberCubeJuzzle * m_NumberCubeJuzzle;

                    arr[x, y] = true;
                }
            }
        }

        return arr;
    }

    /// <summary>
    /// rotate the cube array up
    /// </summary>
    /// <param name="m_bArrCubeJuzzle">the array witch will be roated</param>
    /// <returns> the array which rotated up</returns>
    public bool[,] ToUp(bool[,] m_bArrCubeJuzzle)
    {
        bool[,] arr = new bool[m_bArrCubeJuzzle.GetLength(0), m_bArrCubeJuzzle.GetLength(1)];
        for (int i = 0; i < m_bArrCubeJuzzle.GetLength(0); i++)
        {
            for (int j = 0; j < m_bArrCubeJuzzle.GetLength(1); j++)
            {
                if (m_bArrCubeJuzzle[i, j])
                {
                    int x = m_NumberCubeJuzzle - 1 - j / m_NumberCubeJuzzle;
                    int y = i % m_NumberCubeJuzzle * m_NumberCubeJuzzle + j % m_NumberCubeJuzzle;

                    arr[x, y] = true;
                }
            }
        }

        return arr;
    }

    /// <summary>
    /// rotate the cube array down
    /// </summary>
    /// <param name="m_bArrCubeJuzzle">the array witch will be roated</param>
    /// <returns> the array which rotated down</returns>
    public bool[,] ToDown(bool[,] m_bArrCubeJuzzle)
    {
        bool[,] arr = new bool[m_bArrCubeJuzzle.GetLength(0), m_bArrCubeJuzzle.GetLength(1)];
        for (int i = 0; i < m_bArrCubeJuzzle.GetLength(0); i++)
        {
            for (int j = 0; j < m_bArrCubeJuzzle.GetLength(1); j++)
            {
                if (m_bArrCubeJuzzle[i, j])
                {
                    int x = j / m_NumberCubeJuzzle;
                    int y = (m_NumberCubeJuzzle - 1 - i) * m_NumberCubeJuzzle + j % m_NumberCubeJuzzle;

                    arr[x, y] = true;
                }
            }
        }

        return arr;
    }

    /// <summary>
    /// save data
    /// </summary>
    /// <param name="level">current level</param>
    private void SaveData(int level)
    {
        switch (GameData.m_gameMode)
        {
            case m_eGameMode.m_eBeginnerMode:
                // Keeps the highest level ever reached per mode; 1 is used when nothing is stored.
                int oldLevel = PlayerPrefs.HasKey("BeginnerMode") ? PlayerPrefs.GetInt("BeginnerMode") : 1;
                PlayerPrefs.SetInt("BeginnerMode", Mathf.Max(oldLevel, level));
                break;
            case m_eGameMode.m_eAdvancedMode:
                int oldLevel2 = PlayerPrefs.HasKey("AdvancedMode") ? PlayerPrefs.GetInt("AdvancedMode") : 1;
                PlayerPrefs.SetInt("AdvancedMode", Mathf.Max(oldLevel2, level));
                break;
            case m_eGameMode.m_eMasterMode:
                int oldLevel3 = PlayerPrefs.HasKey("MasterMode") ? PlayerPrefs.GetInt("MasterMode") : 1;
                PlayerPrefs.SetInt("MasterMode", Mathf.Max(oldLevel3, level));
                break;
        }
    }

    public void AA()
    {
        Debug.Log("aaaaaaaaaaaaaaaa");
    }

    #region Nibiru OnClick Not use

    /// <summary>
    /// on press enter
    /// </summary>
    public void OnPressEnter()
    {
    }

    /// <summary>
    /// on press left
    /// </summary>
    public void OnPressLeft()
    {
    }

    /// <summary>
    /// on press right
    /// </summary>
    public void OnPressRight()
    {
    }

    /// <summary>
    /// on press up
    /// </summary>
    public void OnPressUp()
    {
    }

    /// <summary>
    /// on press down
    /// </summary>
    public void OnPressDown()
    {
    }

    /// <summary>
    /// on press back
    /// </summary>
    public void OnPressBack()
    {
        SceneManager.LoadScene("scenes_show");
    }
    /// <summary>
    /// on press volumn up
    /// </summary>
    public void OnPressVolumnUp()
    {
    }

    /// <summary>
    /// on press volumn down
    /// </summary>
    public void OnPressVolumnDown()
    {
    }

    #endregion
}

/// <summary>
/// cube position class,contain every point distance,index and status
/// </summary>
public class CubePos
{
    //distance
    public int m_dwDistance;  
  
    /// <summary>
    /// Grid coordinates of this cell, matching the indexes of the show and temp maps.
    /// </summary>
    public int m_dwI;
    public int m_dwJ;

	//status:whether create a cube
    public bool m_bCanCreateCube;

    public CubePos(int _dwDistance, int _dwI, int _dwJ, bool _bCanCreateCube)
    {
        m_dwDistance = _dwDistance;
        m_dwI = _dwI;
        m_dwJ = _dwJ;
        m_bCanCreateCube = _bCanCreateCube;
    }

    /// <summary>
    /// The distance is left unchanged; only the position and flag are updated.
    /// </summary>
    public void Set(int _dwI, int _dwJ, bool _bCanCreateCube)
    {
        m_dwI = _dwI;
        m_dwJ = _dwJ;
        m_bCanCreateCube = _bCanCreateCube;
    }
}
