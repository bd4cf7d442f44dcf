using UnityEngine;

/// <summary>
/// One ranking row: either the placeholder or the name with four turn digits and three cube digits
/// drawn as digit meshes.
/// </summary>
public class RankingSingle : MonoBehaviour 
{
	private Transform m_trsSelf;
	
	/// <summary>
	/// Indexed by digit, so it must hold ten meshes for 0 to 9.
	/// </summary>
	public Mesh[] m_arrMeshNum;
	public GameObject m_objAwaitedVacancy;
	public GameObject m_objData;
	public MeshFilter[] m_arrTure;
	public MeshFilter[] m_arrCube;
	public TextMesh m_textName;
	public void SetRankingSingle()
	{
		m_objAwaitedVacancy.SetActive(true);
		m_objData.SetActive(false);
	}

	public void SetRankingSingle(RankingProperty rankingProperty)
	{
		if(rankingProperty != null)
		{
			m_objAwaitedVacancy.SetActive(false);
			m_objData.SetActive(true);
			m_textName.text = rankingProperty.m_strName;
			string turnStr = string.Empty;
			// Caps at four digits so the string always has exactly four characters for the four
			// mesh slots.
			if(rankingProperty.m_dwTure>9999)
			{
				turnStr = "9999";
			}
			else
			{
				turnStr = rankingProperty.m_dwTure.ToString("0000");
			}
			// Not capped; a value of 1000 or more gives four characters and only the first three
			// are shown, and a negative value puts '-' into int.Parse and throws.
			string cubeStr = rankingProperty.m_dwCube.ToString ("000");		
			m_arrTure[0].mesh = m_arrMeshNum[int.Parse(turnStr.Substring(0,1))];
			m_arrTure[1].mesh = m_arrMeshNum[int.Parse(turnStr.Substring(1,1))];
			m_arrTure[2].mesh = m_arrMeshNum[int.Parse(turnStr.Substring(2,1))];
			m_arrTure[3].mesh = m_arrMeshNum[int.Parse(turnStr.Substring(3,1))];
			
			m_arrCube[0].mesh = m_arrMeshNum[int.Parse(cubeStr.Substring(0,1))];
			m_arrCube[1].mesh = m_arrMeshNum[int.Parse(cubeStr.Substring(1,1))];
			m_arrCube[2].mesh = m_arrMeshNum[int.Parse(cubeStr.Substring(2,1))];
		}
		else{
			m_objAwaitedVacancy.SetActive(true);
			m_objData.SetActive(false);
		}
	}
	
	public void SetRankingSingle(Oculus.Platform.Models.LeaderboardEntry _leaderboardEntry)
	{
		m_objAwaitedVacancy.SetActive(false);
		m_objData.SetActive(true);
		m_textName.text = _leaderboardEntry.User.OculusID;
		string turnStr = string.Empty;
		// Score packs cubes times 1000000 plus 999999 minus turns; for example 12999874 gives 12
		// cubes and 125 turns.
		int dwTurn = 999999 - (int)_leaderboardEntry.Score%1000000;
		if(dwTurn>9999)
		{
			turnStr = "9999";
		}
		else{
			turnStr = dwTurn.ToString ("0000");
		}
		
		// Above 999 cubes the string grows past three characters and only the leading three digits
		// are shown.
		string cubeStr = (_leaderboardEntry.Score/1000000).ToString ("000");
		
		m_arrTure[0].mesh = m_arrMeshNum[int.Parse(turnStr.Substring(0,1))];
		m_arrTure[1].mesh = m_arrMeshNum[int.Parse(turnStr.Substring(1,1))];
		m_arrTure[2].mesh = m_arrMeshNum[int.Parse(turnStr.Substring(2,1))];
		m_arrTure[3].mesh = m_arrMeshNum[int.Parse(turnStr.Substring(3,1))];

		m_arrCube[0].mesh = m_arrMeshNum[int.Parse(cubeStr.Substring(0,1))];
		m_arrCube[1].mesh = m_arrMeshNum[int.Parse(cubeStr.Substring(1,1))];
		m_arrCube[2].mesh = m_arrMeshNum[int.Parse(cubeStr.Substring(2,1))];

	}
}
