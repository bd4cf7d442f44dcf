// Stand-in for the Umeng analytics SDK: there is no analytics server here, so starting the tracking
// is printed as one line.
using UnityEngine;

namespace Umeng
{
	public static class Analytics
	{
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
		{
			Engine.Print("[analytics] tracking starts, channel " + channelId);
		}

		public static void EnableActivityDurationTrack(bool value)
		{
			Engine.Print("[analytics] activity duration tracking " + (value ? "on" : "off"));
		}
	}
}
