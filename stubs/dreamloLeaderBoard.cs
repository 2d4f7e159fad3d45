// Stand-in for the leaderboard client and its web service: the board is kept in this process,
// one entry per player name with that player's best score.
using System.Collections.Generic;
using System.Linq;

public class dreamloLeaderBoard
{
    public struct Score
    {
        public string playerName;
        public int score;
    }

    static dreamloLeaderBoard scene_board;
    readonly Dictionary<string, int> best = new Dictionary<string, int>();

    public static dreamloLeaderBoard GetSceneDreamloLeaderboard() => scene_board ??= new dreamloLeaderBoard();

    /// <summary>Asks the service for the board; here the board is already in the process.</summary>
    public void LoadScores() { }

    public void AddScore(string playerName, int score)
    {
        if (!best.TryGetValue(playerName, out int old) || score > old) best[playerName] = score;
    }

    public Score[] ToListHighToLow() => best.OrderByDescending(e => e.Value)
        .Select(e => new Score { playerName = e.Key, score = e.Value }).ToArray();
}
