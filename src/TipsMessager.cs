using UnityEngine;
/// <summary>
/// Lazily created singleton; it holds no state, so each Show builds an independent tip object.
/// </summary>
public class TipsMessager 
{
    /// <summary>
    /// 此类是否全局唯一
    /// </summary>
    private static TipsMessager m_instance = null;
    
    public TipsMessager()
    {
        
    }

    /// <summary>
    /// 此类属性
    /// </summary>
    public static TipsMessager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new TipsMessager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Makes a red, yellow or white TextMesh 2 units in front of the camera rig; TipsSingle then
    /// handles its fade.
    /// </summary>
    public void Show(string tipsContent, eTipsType tipsType, eTipsDestroy tipsDestroy = eTipsDestroy.Destory)
    {
        GameObject go = new GameObject("Tips");
        TextMesh tm = go.AddComponent<TextMesh>();
        tm.anchor = TextAnchor.MiddleCenter;
        tm.alignment = TextAlignment.Center;
        switch (tipsType)
        {
            case eTipsType.None:
            case eTipsType.Log:
                tm.color = Color.white;
                break;
            case eTipsType.Warning:
                tm.color = Color.yellow;
                break;
            case eTipsType.Error:
                tm.color = Color.red;
                break;
        }
        tm.fontSize = 60;
        tm.characterSize = 0.03f;
        // Turned 180 degrees so the text reads correctly toward the camera.
        go.transform.eulerAngles = new Vector3(0, 180, 0);
            // Needs an object named "OVRCameraRig" with that component in the scene, otherwise
            // this throws.
            OVRCameraRig cameraRig = GameObject.Find("OVRCameraRig").GetComponent<OVRCameraRig>();
            go.transform.position = cameraRig.transform.position + cameraRig.transform.forward * 2;
        tm.text = tipsContent;
        // Added after the colour and position are set, because TipsSingle reads both in Awake.
        TipsSingle ts = go.AddComponent<TipsSingle>();
        ts.tipsDestroy = tipsDestroy; 
    }
}
