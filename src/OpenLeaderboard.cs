/*
 * Leaderboard button with press-and-restore feedback, drawn smaller in the game scene, that opens
 * the Google Play leaderboard view and signs in first when needed.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class OpenLeaderboard : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{

	}
	
	void RestoreButton()
	{
		// In the game scene the button rests at half size, so a press goes from 0.5 to 0.4 instead
		// of from 1 to 0.9.
		if (Application.loadedLevelName == "game") 
		{
			transform.localScale = new Vector3 (0.5f, 0.5f, 1f);
			renderer.material.color = new Color(1f, 1f, 1f, 1f);
		} 
		else 
		{
			renderer.material.color = new Color(1f, 1f, 1f, 1f);
			transform.localScale = new Vector3 (1f, 1f, 1f);
		}

	}
	
	void OnMouseDown()
	{
		if (Application.loadedLevelName == "game") 
		{
			transform.localScale = new Vector3 (0.4f, 0.4f, 1f);
			renderer.material.color = new Color(1f, 1f, 1f, 0.3f);
		}
		else
		{
			transform.localScale = new Vector3 (0.9f, 0.9f, 1f);
			renderer.material.color = new Color(1f, 1f, 1f, 0.3f);
		}
		Invoke ("RestoreButton", 0.3f);
		// loggedIn is shared with Leaderboards; a failed sign-in leaves it at 0 and shows nothing.
		if (Leaderboards.loggedIn == 1) {
						Social.ShowLeaderboardUI ();
				} else {
			Social.localUser.Authenticate ((bool success) =>
	        {
		          if (success) {
			                Leaderboards.loggedIn = 1;
			                Social.ShowLeaderboardUI ();
						}
		});
				}
	}
}
