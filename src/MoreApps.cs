/*
 * Button that dims and shrinks when pressed, then 0.3 seconds later restores its look and opens
 * the Chartboost more-apps page.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using ChartboostSDK;

public class MoreApps : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		
	}

	void RestoreButton()
	{
		renderer.material.color = new Color(1f, 1f, 1f, 1f);
		transform.localScale = new Vector3 (1f, 1f, 1f);
		Chartboost.cacheMoreApps(CBLocation.Default);
		Chartboost.showMoreApps(CBLocation.Default);
	}

	void OnMouseDown()
	{
		transform.localScale = new Vector3 (0.9f, 0.9f, 1f);
		renderer.material.color = new Color(1f, 1f, 1f, 0.3f);
		// The more-apps page opens only when this delayed restore runs.
		Invoke ("RestoreButton", 0.3f);
	}

}
