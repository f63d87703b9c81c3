// Stand-in for the PlayJam leaderboard service: kept in memory, the best score of each signed-in
// player tag, answered on the next frame, or a failure while the start has it offline.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PlayJamUnity {

	public class LeaderboardDataItem {
		public string userPlayTag;
		public int score;
	}

	public class LeaderboardData {

		readonly LeaderboardDataItem[] _entries;

		internal LeaderboardData(LeaderboardDataItem[] entries) {
			_entries = entries;
		}

		public LeaderboardDataItem[] GetEntries() {
			return _entries;
		}
	}

	public class PlayJamEvents {

		public event Action<LeaderboardData> OnLeaderBoardGetTop50Success;
		public event Action<string> OnDatabaseFailed;

		internal void Answer(LeaderboardData data) {
			OnLeaderBoardGetTop50Success?.Invoke(data);
		}

		internal void Fail(string error) {
			OnDatabaseFailed?.Invoke(error);
		}
	}

	public static class PlayJamServices {

		public static PlayJamEvents events = new PlayJamEvents();

		/// <summary>
		/// The signed-in player's tag; the start sets it.
		/// </summary>
		public static string signedInPlayer = "Player";

		/// <summary>
		/// Whether the service can be reached; the start sets it.
		/// </summary>
		public static bool online = true;

		static readonly Dictionary<string, int> _best = new Dictionary<string, int>();

		/// <summary>
		/// Keeps the signed-in player's best; lost while offline.
		/// </summary>
		public static void LeaderBoard_SaveScore(int score, int leaderboard) {
			if (online && (!_best.TryGetValue(signedInPlayer, out int best) || score > best)) {
				_best[signedInPlayer] = score;
			}
		}

		public static void LeaderBoard_GetTop50(int leaderboard) {
			Engine.Later(() => {
				if (!online) {
					events.Fail("The leaderboard service cannot be reached");
					return;
				}
				LeaderboardDataItem[] top = _best.OrderByDescending(e => e.Value).ThenBy(e => e.Key).Take(50)
					.Select(e => new LeaderboardDataItem { userPlayTag = e.Key, score = e.Value }).ToArray();
				events.Answer(new LeaderboardData(top));
			});
		}

		internal static void Reset() {
			events = new PlayJamEvents();
			signedInPlayer = "Player";
			online = true;
			_best.Clear();
		}
	}
}
