// Stand-in for Google Play Games: events and incremental achievements add up what they are
// given; the saved-games store holds what the host put in it.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; internal set; } = new PlayGamesPlatform ();
		public readonly EventsClient Events = new EventsClient ();
		public readonly SavedGameClient SavedGame = new SavedGameClient ();
		public readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int> ();

		public void IncrementAchievement (string achievementID, int steps, Action<bool> callback)
		{
			achievementSteps.TryGetValue (achievementID, out int sum);
			achievementSteps[achievementID] = sum + steps;
			callback (true);
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public class EventsClient
	{
		public readonly Dictionary<string, uint> counts = new Dictionary<string, uint> ();

		public void IncrementEvent (string eventId, uint stepsToIncrement)
		{
			counts.TryGetValue (eventId, out uint sum);
			counts[eventId] = sum + stepsToIncrement;
		}
	}

	public class SavedGameClient
	{
		/// <summary>The saves in the cloud, by file name.</summary>
		public readonly Dictionary<string, byte[]> saves = new Dictionary<string, byte[]> ();

		/// <summary>Answers with the save's bytes, or false when there is no such save.</summary>
		public void ReadBinaryData (string filename, Action<bool, byte[]> callback)
		{
			bool found = saves.TryGetValue (filename, out byte[] data);
			callback (found, data);
		}
	}
}
