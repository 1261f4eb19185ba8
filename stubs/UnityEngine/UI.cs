// Stand-in for Unity's UI and event system, the Standard Assets' cross-platform input and the
// Social sign-in and leaderboard service: plain state that the host and tests can read and set.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
	}

	public class ScrollRect : Behaviour
	{
		public RectTransform content;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		[NonSerialized] public GameObject currentSelectedGameObject;

		public void SetSelectedGameObject (GameObject selected) { currentSelectedGameObject = selected; }
	}
}

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static float GetAxis (string name) { return axes.TryGetValue (name, out float v) ? v : 0f; }
		/// <summary>The host moves an axis, as a stick or a tilt would.</summary>
		public static void SetAxis (string name, float value) { axes[name] = value; }
	}
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>The player on this device; signing in always succeeds.</summary>
	public class LocalUser
	{
		public bool authenticated;

		public void Authenticate (Action<bool> callback)
		{
			authenticated = true;
			callback (true);
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static LocalUser localUser = new LocalUser ();
		public static readonly Dictionary<string, double> reportedProgress = new Dictionary<string, double> ();
		public static readonly Dictionary<string, long> reportedScores = new Dictionary<string, long> ();
		public static bool achievementsShown, leaderboardShown;

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			reportedProgress[achievementID] = progress;
			callback (true);
		}

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			reportedScores[board] = score;
			callback (true);
		}

		public static void ShowAchievementsUI () { achievementsShown = true; }
		public static void ShowLeaderboardUI () { leaderboardShown = true; }

		internal static void reset ()
		{
			localUser = new LocalUser ();
			reportedProgress.Clear ();
			reportedScores.Clear ();
			achievementsShown = leaderboardShown = false;
		}
	}
}
