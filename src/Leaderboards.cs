/*
 * Keeps one object alive across scene loads that signs into Google Play Games, sets the static
 * loggedIn flag on success, and quits the app on Escape.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using ChartboostSDK;

public class Leaderboards : MonoBehaviour {

	public static int loggedIn;

	void Start () 
	{
		// The carried-over copy has already run Start, so only a newly loaded duplicate counts two
		// and removes itself.
		if (FindObjectsOfType<Leaderboards> ().Length > 1) 
		{
			Destroy (gameObject);
			return;
		}
		DontDestroyOnLoad (gameObject);
		loggedIn = 0;
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate ((bool success) =>
	    {
		if (success) {
			loggedIn = 1;
			Chartboost.cacheInterstitial(CBLocation.Default);
			Chartboost.showInterstitial(CBLocation.Default);
			}
		});


	}


	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			Application.Quit();
		}

	}

}
