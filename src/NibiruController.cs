/*
 * Wraps the NibiruDevice on the same object as a scene-wide singleton and turns its left-stick
 * axes and its R2 and ST values into yes/no checks for up, down, left, right and button presses.
 * Each check returns false when no device is held in the field, and the combined checks just join
 * a direction with R2.
 */
using UnityEngine;

[RequireComponent (typeof(NibiruDevice))]
public class NibiruController : MonoBehaviour{
	
	private static NibiruController m_instance = null;

	private Transform m_trsSelf = null;

    public NibiruDevice m_CNibiruDevice = null;

    public static NibiruController Instance
	{
		get{
			// Covers calls made before Awake has run by searching the scene; after that Awake's
			// own assignment is used.
			if (m_instance == null)
            {
                m_instance = (NibiruController)FindObjectOfType(typeof(NibiruController));
			}
			return m_instance;
		}
	}

	void Awake()
	{
		m_instance = this;
		m_trsSelf = transform;
		m_CNibiruDevice = m_trsSelf.GetComponent <NibiruDevice>();
        if (m_CNibiruDevice == null)
        {
            m_trsSelf.gameObject.AddComponent<NibiruDevice>();
        }
	}

    /// <summary>
    /// is up
    /// </summary>
    /// <returns></returns>
    public bool IsOnClickUp()
    {
        if (m_CNibiruDevice != null)
        {
            // Up is a Y value below -0.9 and down one above 0.9, so small stick drift between the
            // two counts as neither.
            return m_CNibiruDevice.leftStickY < -0.9f; 
        }
        return false;
    }

    /// <summary>
    /// is down
    /// </summary>
    /// <returns></returns>
    public bool IsOnClickDown()
    {
        if (m_CNibiruDevice != null)
        {
            return m_CNibiruDevice.leftStickY > 0.9f; 
        }
        return false;
    }

    /// <summary>
    /// is left
    /// </summary>
    /// <returns></returns>
    public bool IsOnClickLeft()
    {
        if (m_CNibiruDevice != null)
        {
            return (m_CNibiruDevice.leftStickX < -0.9f); 
        }
        return false;
    }

    /// <summary>
    /// is right
    /// </summary>
    /// <returns></returns>
    public bool IsOnClickRight()
    {
        if (m_CNibiruDevice != null)
        {
            return (m_CNibiruDevice.leftStickX > 0.9f); 
        }
        return false;
    }

    /// <summary>
    /// is r2
    /// </summary>
    /// <returns></returns>
    public bool IsOnClickR2()
    {
        if (m_CNibiruDevice != null)
        {
            // R2 and ST count as pressed when their value is exactly 0.
            return m_CNibiruDevice.R2 == 0; 
        }
        return false;
    }

    /// <summary>
    /// is st
    /// </summary>
    /// <returns></returns>
    public bool IsOnClickST()
    {
        if (m_CNibiruDevice != null)
        {
            return m_CNibiruDevice.ST == 0;
        }
        return false;
    }

    /// <summary>
    /// Both must hold at the moment of the call, so R2 has to be held while the stick is pushed.
    /// </summary>
    public bool OnClickUpAndR2()
    {
        return IsOnClickUp() && IsOnClickR2();
    }

    public bool OnClickDownAndR2()
    {
        return IsOnClickDown() && IsOnClickR2();
    }
}
