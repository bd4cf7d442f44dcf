using UnityEngine;
using UnityEngine.SceneManagement;
using Umeng;
using Oculus.Platform.Models;

public class StartControl : MonoBehaviour
{
	private float m_dwBackTime;
	private bool isEntitled = false;
	private bool isBack = false;
	void Start () 
	{
		// Platform core must be initialised before the entitlement request below.
		Oculus.Platform.Core.Initialize("YOUR_OCULUS_APP_ID");

		// Play and analytics start only after the entitlement check succeeds; until then Update
		// ignores all input.
		Oculus.Platform.Entitlements.IsUserEntitledToApplication().OnComplete((Oculus.Platform.Message msg) =>
		{
			if (msg.IsError)
			{
				isEntitled = false;
				// UDestory keeps the message on screen, as TipsSingle fades only Destory tips.
				TipsMessager.Instance.Show("You are NOT entitled to use this app", eTipsType.Error, eTipsDestroy.UDestory);
			}
			else
			{
				isEntitled = true;
				Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "GearVR");
				Analytics.EnableActivityDurationTrack(true);
			}
		});
	}
	
	void Update ()
	{
		if (isEntitled)
		{
			if (Input.GetKeyDown (KeyCode.Space))
			{
				SceneManager.LoadScene("scenes_show");
			}
			// Start loads the game; Cancel is timed so that holding it 0.75 s opens the global
			// menu and a shorter press asks to quit.
			if(OVRInput.GetDown(OVRInput.RawButton.Start, OVRInput.Controller.Active))
			{
				SceneManager.LoadScene("scenes_show");
			}else if(Input.GetButtonDown("Cancel"))
			{
				m_dwBackTime = Time.time;
				isBack = true;
			}else if(Input.GetButton("Cancel") && isBack)
			{                      
				// This fires once when held past 0.75 s.
				if(Time.time - m_dwBackTime >= 0.75f)
				{
					OVRManager.PlatformUIGlobalMenu();
					isBack = false;
				}
			}else if(Input.GetButtonUp("Cancel") && isBack)
			{
				isBack = false;
				// Only a short press gets here; a long press already opened the menu and cleared
				// isBack.
				if(Time.time - m_dwBackTime < 0.75f)
				{
					OVRManager.PlatformUIConfirmQuit();
				}
			}
		}
	}
}
