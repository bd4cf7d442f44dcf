using UnityEngine;

/// <summary>
/// Waits 0.4 s, then moves the tip up and fades it; it is destroyed when alpha reaches zero, unless
/// it is marked to stay.
/// </summary>
public class TipsSingle : MonoBehaviour 
{
	public Transform m_trsSelf;
	private Vector3 m_v3InitPos;
	private Vector3 m_v3EndPos;
	private TextMesh m_textMeshTips;
	private Color m_colorEnd;
	
	private bool isCanUp;
	
	public eTipsDestroy tipsDestroy;
	void Awake()
	{
		m_trsSelf = transform;
		m_textMeshTips = m_trsSelf.GetComponent<TextMesh>();
		m_v3InitPos = m_trsSelf.position;
		m_v3EndPos = m_v3InitPos + new Vector3(0,0.7f,0);
		m_colorEnd = new Color(m_textMeshTips.color.r,m_textMeshTips.color.g,m_textMeshTips.color.b, 0f);
		isCanUp = false;
		Invoke("CanUp", 0.4f);
	}
	void CanUp()
	{
		isCanUp = true;
	}
	
	void Update()
	{
		if(isCanUp && tipsDestroy == eTipsDestroy.Destory)
		{
			m_trsSelf.position = Vector3.MoveTowards(m_trsSelf.position,m_v3EndPos,0.01f);
			// Alpha falls 0.01 per frame, so a full fade takes about 100 frames, depending on
			// frame rate.
			float alpha =  Mathf.MoveTowards(m_textMeshTips.color.a,0,0.01f);
			m_textMeshTips.color = new Color(m_colorEnd.r,m_colorEnd.g,m_colorEnd.b,alpha);
			// MoveTowards reaches exactly 0, so this comparison does end.
			if (alpha == 0)
			{
				Destroy(gameObject);
			}
		}
	}
}
