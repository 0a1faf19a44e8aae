/*
 * Asset that lists leaderboard keys by type and is reached through a lazily loaded static
 * instance. Report sends a score to every entry of the given type that has a non-empty key.
 */
using UnityEngine;

[System.Serializable]
public class LeaderboardData
{
	public LeaderboardType type;
	public string key = string.Empty;
}

[CreateAssetMenu(fileName = "leaderboardList", menuName = "Libary/Leaderboard List")]
public class LeaderboardDataList : ScriptableObject {

	[SerializeField]
	private LeaderboardData[] leaderboards;

	private static LeaderboardDataList instance = null;
	public static LeaderboardDataList Instance { 
		get {
			if( null == instance )
			{
				Load();
			}

			return instance;
		}
	}

	public static void Load()
	{
		if( null == instance ) {
			AssetManager.LoadAsset<LeaderboardDataList>( "leaderboardList", out instance ); 
		}
	}

    public void Report(LeaderboardType type, int amount)
    {
		for (int i = 0; i < leaderboards.Length; ++i ) {
			LeaderboardData board = leaderboards[ i ];
			if (board.type == type &&
			    false == string.IsNullOrEmpty (board.key)) {
				// The score is widened to long, and the completion callback ignores whether the
				// report succeeded.
				Social.ReportScore( amount, board.key, OnReport);
			}
		}
    }

	private void OnReport( bool success )
	{
	}

}
