// Stand-in for Google Play Games and Unity's social interfaces: sign-in answers as the start says, scores are kept for the run.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {

public interface ILocalUser {
	void Authenticate (Action<bool> callback);
}

public interface ISocialPlatform {
	ILocalUser localUser { get; }
	void ReportScore (long score, string board, Action<bool> callback);
	void ShowLeaderboardUI ();
}
}

namespace GooglePlayGames {

public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
	public static bool DebugLogEnabled;
	public static bool acceptSignIn = true;
	public static PlayGamesPlatform Instance = new PlayGamesPlatform ();
	bool signedIn;
	Dictionary<string, List<long>> scores = new Dictionary<string, List<long>> ();

	public static void Activate () { Social.Active = Instance; }
	public ILocalUser localUser => this;

	/// <summary>
	/// The callback runs at once with acceptSignIn's value and no sign-in screen appears, whereas
	/// Google Play Games signs in asynchronously.
	/// </summary>
	public void Authenticate (Action<bool> callback)
	{
		signedIn = acceptSignIn;
		Console.WriteLine (signedIn ? "Play Games: signed in" : "Play Games: sign-in refused");
		callback (signedIn);
	}

	public void ReportScore (long score, string board, Action<bool> callback)
	{
		if (signedIn) {
			if (!scores.ContainsKey (board)) scores[board] = new List<long> ();
			scores[board].Add (score);
		}
		callback (signedIn);
	}

	public void ShowLeaderboardUI ()
	{
		Console.WriteLine ("Play Games leaderboard:" + string.Concat (scores.Select (s => " " + s.Key + " " + string.Join (" ", s.Value.OrderBy (v => v)))));
	}
}
}
