/*
 * Shows in-game counters as 3D digits by swapping meshes from m_arrMeshNum onto digit MeshFilters.
 * Each Set method zero-pads its value and uses each character as an index into m_arrMeshNum, so
 * that array is read as the digits 0 to 9 in order. Init turns the level, gate, time, turn and
 * cube panels on or off for the current GameData mode.
 */
using UnityEngine;

public class MainUICtrl : MonoBehaviour
{
    public Mesh[] m_meshOk;
    public Mesh[] m_meshTips;
    public Mesh[] m_arrMeshNum;
    public MeshFilter[] m_mfLevel;
    public MeshFilter m_mfGateNum;
    public MeshFilter m_mfGateMaxNum;
    public MeshFilter[] m_mfCountdown;
    public MeshFilter[] m_mfAccuracyNum;
    public MeshFilter[] m_mfCubeNum;
    public GameObject m_objLevel;
    public GameObject m_objGate;
    public GameObject m_objTime;
    public GameObject m_objTurn;
    public GameObject m_objCube;

    // Use this for initialization
    void Start()
    {

    }

    public void SetLevel(int level)
    {
        // Zero-padded to three characters: 42 becomes "042", showing meshes 0, 4 and 2.
        string temp = level.ToString("000");

        m_mfLevel[0].mesh = m_arrMeshNum[int.Parse(temp.Substring(0, 1))];
        m_mfLevel[1].mesh = m_arrMeshNum[int.Parse(temp.Substring(1, 1))];
        m_mfLevel[2].mesh = m_arrMeshNum[int.Parse(temp.Substring(2, 1))];
    }

    public void SetGate(int gate)
    {
        // The gate value is the mesh index itself, so it must be a single digit.
        m_mfGateNum.mesh = m_arrMeshNum[gate];
    }

    public void SetGateMax(int gateMax)
    {
        m_mfGateMaxNum.mesh = m_arrMeshNum[gateMax];
    }

    
    public void SetCountDown(int countDownTime)
    {
        // Two characters: 7 shows as 0 and 7.
        string temp = countDownTime.ToString("00");
        m_mfCountdown[0].mesh = m_arrMeshNum[int.Parse(temp.Substring(0, 1))];
        m_mfCountdown[1].mesh = m_arrMeshNum[int.Parse(temp.Substring(1, 1))];
    }

    public void SetAccuracy(int accuracy)
    {
        // Clamped so the four-character format never grows a fifth digit.
        if(accuracy > 9999){
            accuracy = 9999;
        }

        string temp = accuracy.ToString("0000");
        m_mfAccuracyNum[0].mesh = m_arrMeshNum[int.Parse(temp.Substring(0, 1))];
        m_mfAccuracyNum[1].mesh = m_arrMeshNum[int.Parse(temp.Substring(1, 1))];
        m_mfAccuracyNum[2].mesh = m_arrMeshNum[int.Parse(temp.Substring(2, 1))];
        m_mfAccuracyNum[3].mesh = m_arrMeshNum[int.Parse(temp.Substring(3, 1))];
    }

    public void SetCubeNum(int cubeNum)
    {
        string temp = cubeNum.ToString("000");
        m_mfCubeNum[0].mesh = m_arrMeshNum[int.Parse(temp.Substring(0, 1))];
        m_mfCubeNum[1].mesh = m_arrMeshNum[int.Parse(temp.Substring(1, 1))];
        m_mfCubeNum[2].mesh = m_arrMeshNum[int.Parse(temp.Substring(2, 1))];
    }

    public void Init()
    {
        // Beginner and master move the cube counter to a fixed world position; advanced leaves it
        // where it is.
        switch (GameData.m_gameMode)
        {
            case m_eGameMode.m_eBeginnerMode:
                m_objLevel.SetActive(true);
                m_objGate.SetActive(true);
                m_objTime.SetActive(false);
				m_objCube.transform.position = new Vector3 (-4.17f, 6.67f, 0f);
                m_objTurn.SetActive(false);
                m_objCube.SetActive(true);
                break;
            case m_eGameMode.m_eAdvancedMode:
                m_objLevel.SetActive(true);
                m_objGate.SetActive(true);
                m_objTime.SetActive(true);
                m_objTurn.SetActive(true);
                m_objCube.SetActive(true);
                break;
            case m_eGameMode.m_eMasterMode:
                m_objLevel.SetActive(true);
                m_objGate.SetActive(false);
                m_objTime.SetActive(false);
				m_objCube.transform.position = new Vector3 (-4.17f, 6.67f, 0f);
				m_objTurn.SetActive (true);
                m_objCube.SetActive(true);
                break;
        }
    }

}
