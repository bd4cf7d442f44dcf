/*
 * Runs the mode-selection menu: a selector turned a quarter turn per D-pad press, with four modes
 * (beginner, advanced, master, ranking) cycling in front. Each turn closes the old mode's panel
 * and then shows the new one's panels and help objects. Start loads the top five "HighScore"
 * leaderboard entries asynchronously into the ranking rows. It also reads per-mode unlocked-level
 * counts from PlayerPrefs, which SetLevelLockUI applies to the level tiles' materials and
 * colliders. OnSelect loads a game scene, picking the level by a gaze raycast. isCanRot blocks new
 * turns and selection while a turn coroutine runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Oculus.Platform.Models;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainSceneCtrl : MonoBehaviour
{

	public Transform m_trsSelectionMode;

	/// <summary>
	/// Index of the mode in front, 0 to 3; it is compared with eSelectModeType values and cast to
	/// m_eGameMode.
	/// </summary>
	public int m_dwCurrSelectMode;

	GameObject m_objLevel;

	GameObject m_objRanking;

	public Animation m_animLevel;

	public Animation m_animRanking;

	public Animation[] m_arrAnimMode;

	public Material m_matLevel;

	public Material m_matLevelLock;

	public MeshRenderer[] m_meshLevel;

	public BoxCollider[] m_colliderLevel;

	/// <summary>
	/// Unlocked level count per mode from PlayerPrefs, 1 when no key exists.
	/// </summary>
	int m_dwBeginnerIndex;

	int m_dwAdvancedIndex;

	int m_dwMasterIndex;

	public Transform m_trsKeyBoardParent;

	KeyBoardSingle[] m_arrCKeyBoardSingle;

    public RankingSingle[] m_arrRankingSingles;

	/// <summary>
	/// Time.time at which Cancel went down, used by the long-press check in Update.
	/// </summary>
	public float m_dwBackTime;

	public OVRCameraRig ovrCamera;

	RaycastHit hit;

    bool isBack = false;

	bool isCanRot = true;

	/// <summary>
	/// Degrees per frame, so a quarter turn takes 15 frames.
	/// </summary>
	int speed = 6;

	public List<RankingProperty> list = new List<RankingProperty> ();

	public GameObject m_objLevelHelp;
	public GameObject m_objMasterHelp;

	void Awake()
	{
		// Found in Awake, before Start deactivates the ranking object, because GameObject.Find
		// only returns active objects.
		m_objLevel = GameObject.Find ("level select");
		m_objRanking = GameObject.Find ("Ranking list");
	}

    void Start()
    {
        // Rows are cleared first so they show something until the leaderboard request completes.
        for (int i = 0; i < m_arrRankingSingles.Length; i++)
        {
            m_arrRankingSingles[i].SetRankingSingle();
        }
        
        // The callback runs later, after Start has returned; on error every row is reset to empty.
        Oculus.Platform.Leaderboards.GetEntries("HighScore", 5, Oculus.Platform.LeaderboardFilterType.None, Oculus.Platform.LeaderboardStartAt.Top).OnComplete
        (
            delegate (Oculus.Platform.Message<LeaderboardEntryList> msg)
            {
                if (msg.IsError)
                {
                    TipsMessager.Instance.Show("Failed to access High Score", eTipsType.Error, eTipsDestroy.Destory);
                    for (int i = 0; i < m_arrRankingSingles.Length; i++)
                    {
                        m_arrRankingSingles[i].SetRankingSingle();
                    }
                }
                else
                {
					LeaderboardEntryList datas = msg.Data;
					int count = datas.Count;
					// The first count rows get entries and the rest stay empty; for example, 3
					// entries fill rows 0 to 2.
					for (int i = 0; i < m_arrRankingSingles.Length; i++) {
						if (count > i)
							m_arrRankingSingles [i].SetRankingSingle (datas [i]);
						else
							m_arrRankingSingles [i].SetRankingSingle ();
					}
                }
            }
        );

        m_objRanking.SetActive(false);

		m_objLevelHelp.SetActive (true);
		m_objMasterHelp.SetActive (false);

        // A missing key counts as 1, so the first level of each mode starts unlocked.
        m_dwBeginnerIndex = PlayerPrefs.HasKey("BeginnerMode") ? PlayerPrefs.GetInt("BeginnerMode") : 1;
        m_dwAdvancedIndex = PlayerPrefs.HasKey("AdvancedMode") ? PlayerPrefs.GetInt("AdvancedMode") : 1;
        m_dwMasterIndex = PlayerPrefs.HasKey("MasterMode") ? PlayerPrefs.GetInt("MasterMode") : 1;

        // Filled in step with m_meshLevel because SetLevelLock indexes both arrays together; it
        // must exist before SetLevelLockUI below.
        m_colliderLevel = new BoxCollider[m_meshLevel.Length];
        for (int i = 0; i < m_meshLevel.Length; i++) {
			m_colliderLevel [i] = m_meshLevel [i].GetComponent<BoxCollider> ();
        }

        // Applies mode index 0's unlock count to the tiles on entering the scene.
        SetLevelLockUI(0);

        MusicContrl.GetInstance().PlayMusic("uibg");
    }	
    
    void Update()
    {
        // D-pad and Start are ignored while isCanRot is false, so input cannot stack turns.
        if (OVRInput.GetDown(OVRInput.RawButton.DpadLeft, OVRInput.Controller.Active) && isCanRot) {
			StartCoroutine (OnLeft ());
		}else if (OVRInput.GetDown(OVRInput.RawButton.DpadRight, OVRInput.Controller.Active) && isCanRot)
        {
			StartCoroutine (OnRight ());
		}else if (OVRInput.GetDown(OVRInput.RawButton.Start, OVRInput.Controller.Active) && isCanRot)
        {
			OnSelect ();
		}
		else if (Input.GetButtonDown("Cancel")) {
			// Holding Cancel 0.75 s or longer opens the global menu once; a shorter press asks to
			// quit on release.
			m_dwBackTime = Time.time;
			isBack = true;
		}else if (Input.GetButton("Cancel") && isBack) {
			if (Time.time - m_dwBackTime >= 0.75f) {
				OVRManager.PlatformUIGlobalMenu ();
				isBack = false;
			}
		}else if (Input.GetButtonUp("Cancel") && isBack) {
			isBack = false;
			if (Time.time - m_dwBackTime < 0.75f) {
				OVRManager.PlatformUIConfirmQuit ();
			}
		}
    }

	/// <summary>
	/// Turns the selector a quarter turn about its own forward axis to the previous mode. It closes
	/// the old panel before the turn and opens the new one after it, and restores isCanRot only
	/// after the final wait.
	/// </summary>
	IEnumerator OnLeft()
    {
		//减缓无限左旋造成屏幕抖动的BUG
		isCanRot = false;

		//记录开始旋转的四元数
		Quaternion temp = m_trsSelectionMode.rotation;

		AudioContrl.GetInstance ().PlayAudio ("Roll2");

		float index = 0;

		// The close animation is chosen by the mode being left; leaving MasterMsg plays none.
		if (m_dwCurrSelectMode != (int)eSelectModeType.Ranking && m_dwCurrSelectMode != (int)eSelectModeType.MasterMsg)
			m_animLevel.Play ("level close", PlayMode.StopAll);
		else if (m_dwCurrSelectMode == (int)eSelectModeType.Ranking)
			m_animRanking.Play ("ranking list close", PlayMode.StopAll);

		while (index != 90){
			yield return new WaitForEndOfFrame();
			index = Mathf.MoveTowards(index, 90, speed);
			m_trsSelectionMode.rotation = Quaternion.AngleAxis (index, m_trsSelectionMode.forward) * temp;
		}

		// Adding 3 mod 4 steps back one without going negative: mode 0 becomes 3.
		m_dwCurrSelectMode =  (m_dwCurrSelectMode + 3) % 4;
		
		m_arrAnimMode [m_dwCurrSelectMode].Play ();

		if (m_dwCurrSelectMode != (int)eSelectModeType.Ranking) {
			m_objLevel.SetActive (true);
			m_objRanking.SetActive (false);

			
			if (m_dwCurrSelectMode != (int)eSelectModeType.MasterMsg) {
				m_objLevelHelp.SetActive (true);
				m_objMasterHelp.SetActive (false);
				m_animLevel.Play ("level open", PlayMode.StopAll);
				// Refreshes the lock state so only the new mode's unlocked tiles can take gaze
				// hits.
				SetLevelLockUI (m_dwCurrSelectMode);
				// Keeps isCanRot false for 0.75 s after the open animation starts.
				yield return new  WaitForSeconds (0.75f);
			}
			else {
				m_objLevelHelp.SetActive (false);
				m_objMasterHelp.SetActive (true);
				m_animLevel.Play ("level close", PlayMode.StopAll);
				yield return new  WaitForSeconds (0.5f);
			}
		} else {
			m_objLevelHelp.SetActive (false);
			m_objMasterHelp.SetActive (false);
			m_objLevel.SetActive (false);
			m_objRanking.SetActive (true);
			m_animRanking.Play ("Ranking list open");
			yield return new  WaitForSeconds (0.84f);
		}

		isCanRot = true;
	}

	IEnumerator OnRight()
    {
		//减缓无限左旋造成屏幕抖动的BUG
		isCanRot = false;

		//记录开始旋转的四元数
		Quaternion temp = m_trsSelectionMode.rotation;

		AudioContrl.GetInstance ().PlayAudio ("Roll2");

		float index = 0;
		if (m_dwCurrSelectMode != (int)eSelectModeType.Ranking && m_dwCurrSelectMode != (int)eSelectModeType.MasterMsg)
			m_animLevel.Play ("level close", PlayMode.StopAll);
		else if (m_dwCurrSelectMode == (int)eSelectModeType.Ranking)
			m_animRanking.Play ("ranking list close", PlayMode.StopAll);

		while (index != 90){
			yield return new WaitForEndOfFrame();
			index = Mathf.MoveTowards(index, 90, speed);
			m_trsSelectionMode.rotation = Quaternion.AngleAxis (index, -m_trsSelectionMode.forward) * temp;
		}

		// Steps forward one, wrapping 3 back to 0.
		m_dwCurrSelectMode =  (++m_dwCurrSelectMode) % 4;
		
		m_arrAnimMode [m_dwCurrSelectMode].Play ();
		if (m_dwCurrSelectMode != (int)eSelectModeType.Ranking) {
			if (m_dwCurrSelectMode != (int)eSelectModeType.MasterMsg) {
				m_objLevelHelp.SetActive (true);
				m_objMasterHelp.SetActive (false);
				m_objLevel.SetActive (true);
				m_objRanking.SetActive (false);

				m_animLevel.Play ("level open", PlayMode.StopAll);

				SetLevelLockUI (m_dwCurrSelectMode);
				yield return new  WaitForSeconds (0.75f);
			}
			else {
				m_objLevelHelp.SetActive (false);
				m_animLevel.Play ("level close", PlayMode.StopAll);
				yield return new  WaitForSeconds (0.5f);
				// Master help appears only after the 0.5 s wait, whereas OnLeft shows it at once.
				m_objMasterHelp.SetActive (true);
			}
		} else {
			m_objLevelHelp.SetActive (false);
			m_objMasterHelp.SetActive (false);
			m_objLevel.SetActive (false);
			m_objRanking.SetActive (true);
			m_animRanking.Play ("Ranking list open");
			yield return new  WaitForSeconds (0.84f);
		}

		isCanRot = true;
	}

	/// <summary>
	/// 选择
	/// </summary>
	void OnSelect()
	{
		AudioContrl.GetInstance ().PlayAudio ("Click");
		// MasterMsg starts level 1 of the master scene with no gaze check.
		if (m_dwCurrSelectMode == (int)eSelectModeType.MasterMsg) {
			GameData.selectLeve = 1;
			GameData.m_gameMode = (m_eGameMode)m_dwCurrSelectMode;
			SceneManager.LoadScene ("scenes_master");
		} else if(Physics.Raycast(ovrCamera.centerEyeAnchor.position,ovrCamera.centerEyeAnchor.forward,out hit,20f,1<<LayerMask.NameToLayer("Level")))
		{
			// Reached when a 20-unit gaze ray from the centre eye hits the Level layer; tiles
			// locked by SetLevelLock have disabled colliders and cannot be hit. The level number
			// follows "level" in the tile name, so "level7" gives 7, and any other text makes
			// int.Parse throw.
			int dwLevel = int.Parse (hit.transform.name.Replace ("level", string.Empty));
            GameData.selectLeve = dwLevel;
            GameData.m_gameMode = (m_eGameMode)m_dwCurrSelectMode;
            
            // Only the beginner and advanced modes load a scene from this branch.
            if (m_dwCurrSelectMode == (int)eSelectModeType.BeginnerMsg) {
				SceneManager.LoadScene ("scenes_beginner");
			} else if (m_dwCurrSelectMode == (int)eSelectModeType.AdvancedMsg) {
				SceneManager.LoadScene ("scenes_advanced");
			}
		}
	}
	/// <summary>
	/// 设置关卡锁定解锁
	/// </summary>
	/// <param name="lockLevel">关卡解锁过的最后关卡</param>
	void SetLevelLock(int lockLevel)
    {
		// Tiles with index below lockLevel are unlocked: lockLevel 3 enables tiles 0, 1 and 2 and
		// locks the rest, swapping both material and collider.
		for (int i = 0; i < m_meshLevel.Length; i++) {
			if (lockLevel > i) {
				m_meshLevel [i].sharedMaterial = m_matLevel;
				m_colliderLevel [i].enabled = true;
			} else {
				m_meshLevel [i].sharedMaterial = m_matLevelLock;
				m_colliderLevel [i].enabled = false;
			}
		}
	}
	/// <summary>
	/// 设置 解锁界面
	/// </summary>
	/// <param name="_dwCurrSelectMode">难度选择.</param>
	void SetLevelLockUI(int _dwCurrSelectMode)
    {
		// A mode value matching none of the three cases leaves the tiles unchanged.
		switch ((m_eGameMode)_dwCurrSelectMode) {
		case m_eGameMode.m_eBeginnerMode:
			SetLevelLock (m_dwBeginnerIndex);
			break;
		case m_eGameMode.m_eAdvancedMode:
			SetLevelLock (m_dwAdvancedIndex);
			break;
		case m_eGameMode.m_eMasterMode:
			SetLevelLock (m_dwMasterIndex);
			break;
		}
	}

    #region 安卓按键值
    /// <summary>
    /// OnPressBack is the only handler in this region with a body; it quits the application.
    /// </summary>
    public void OnPressEnter()
    {
	}

	public void OnPressLeft()
    {
	}

    public void OnPressRight()
    {
	}

	public void OnPressUp()
    {
	}

	public void OnPressDown()
    {
	}

	public void OnPressBack()
    {
        Application.Quit();        
    }

    public void OnPressVolumnUp()
    {
	}

	public void OnPressVolumnDown()
    {

    }
    #endregion
}
