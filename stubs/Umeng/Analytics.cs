// Stand-in for the analytics service's SDK, which no registry serves: it only prints what it is given.
namespace Umeng {

	public static class Analytics {

		public static void StartWithAppKeyAndChannelId (string appKey, string channelId) {
			System.Console.WriteLine ("analytics: started with app key " + appKey + " on channel " + channelId);
		}
	}

	public static class GA {

		public static void StartLevel (string level) {
			System.Console.WriteLine ("analytics: level " + level + " started");
		}
	}
}
