/*
 * Starts Umeng analytics with an app key and the "misc" channel, then records the start of level
 * "0".
 */
using UnityEngine;

public class StatisticsController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		string channelId = "misc";
		Umeng.Analytics.StartWithAppKeyAndChannelId ("YOUR_UMENG_APP_KEY", channelId);
		Umeng.GA.StartLevel ("0");
	}
}
