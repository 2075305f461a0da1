// Stand-in for the Google Play Games plug-in: only the calls AchivementHandler.Start makes. Sign-in
// and reports go through UnityEngine.Social, which answers false: no games service here.
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	public static class PlayGamesPlatform
	{
		public static bool DebugLogEnabled;
		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }
		public static void Activate() { }
	}
}

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}
