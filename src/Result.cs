/*
 * Fills the result board on Start. It copies the five finishing names and times from the
 * PlayerControl on the object named Player into the board's text rows. It colours red the rows
 * where the player and CHAMP finished, and adds the champ object when the player won. It also
 * counts finished races in PlayerPrefs and shows a Chartboost interstitial on every fifth one.
 */
using UnityEngine;
using ChartboostSDK;

public class Result : MonoBehaviour {

	public GameObject champ;

	void Start () 
	{
		// Rows are found by name: n, playern and timen make up place n, which matches index n-1 in
		// the PlayerControl arrays.
		GameObject GO = GameObject.Find("Player");
		GameObject.Find("player1").GetComponent<TextMesh>().text = GO.GetComponent<PlayerControl>().nameOfplayer[0];

					
			// Both static indexes are tested for each row, so up to two rows turn red.
			if (PlayerControl.champArrayIndex == 0 || PlayerControl.youArrayIndex == 0)
			{
				// champ appears only when the player finished first.
				if (PlayerControl.youArrayIndex == 0)
				{
					Instantiate(champ);
				}
				GameObject.Find("1").renderer.material.color = Color.red;
				GameObject.Find("player1").renderer.material.color = Color.red;
				GameObject.Find("time1").renderer.material.color = Color.red;

			   }
			if (PlayerControl.champArrayIndex == 1 || PlayerControl.youArrayIndex == 1)
			{
				   GameObject.Find("2").renderer.material.color = Color.red;
				   GameObject.Find("player2").renderer.material.color = Color.red;
				   GameObject.Find("time2").renderer.material.color = Color.red;
			   }
			if (PlayerControl.champArrayIndex == 2 || PlayerControl.youArrayIndex == 2)
			{
				GameObject.Find("3").renderer.material.color = Color.red;
				GameObject.Find("player3").renderer.material.color = Color.red;
				GameObject.Find("time3").renderer.material.color = Color.red;
			   }
			if (PlayerControl.champArrayIndex == 3 || PlayerControl.youArrayIndex == 3)
			{
				GameObject.Find("4").renderer.material.color = Color.red;
				GameObject.Find("player4").renderer.material.color = Color.red;
				GameObject.Find("time4").renderer.material.color = Color.red;
			}
			if (PlayerControl.champArrayIndex == 4 || PlayerControl.youArrayIndex == 4)
			{
				GameObject.Find("5").renderer.material.color = Color.red;
				GameObject.Find("player5").renderer.material.color = Color.red;
				GameObject.Find("time5").renderer.material.color = Color.red;
		    }

		
		GameObject.Find("player2").GetComponent<TextMesh>().text = GO.GetComponent<PlayerControl>().nameOfplayer[1];
		GameObject.Find("player3").GetComponent<TextMesh>().text = GO.GetComponent<PlayerControl>().nameOfplayer[2];
		GameObject.Find("player4").GetComponent<TextMesh>().text = GO.GetComponent<PlayerControl>().nameOfplayer[3];
		GameObject.Find("player5").GetComponent<TextMesh>().text = GO.GetComponent<PlayerControl>().nameOfplayer[4];


		GameObject.Find("time1").GetComponent<TextMesh>().text = GO.GetComponent<PlayerControl>().Results[0];
		GameObject.Find("time2").GetComponent<TextMesh>().text = GO.GetComponent<PlayerControl>().Results[1];
		GameObject.Find("time3").GetComponent<TextMesh>().text = GO.GetComponent<PlayerControl>().Results[2];
		GameObject.Find("time4").GetComponent<TextMesh>().text = GO.GetComponent<PlayerControl>().Results[3];
		GameObject.Find("time5").GetComponent<TextMesh>().text = GO.GetComponent<PlayerControl>().Results[4];

		// GetInt yields 0 when times is unset, so the first race stores 1.
		int c = PlayerPrefs.GetInt ("times");
		c++;
		PlayerPrefs.SetInt ("times", c);
		Debug.Log (PlayerPrefs.GetInt ("times"));

		// On every fifth result, when times reaches 5, an interstitial is shown and the count
		// restarts at 0.
		if (PlayerPrefs.GetInt ("times")%5 == 0)
		
		{
			Debug.Log ("InResultAd");
			PlayerPrefs.SetInt("times", 0);
			Chartboost.cacheInterstitial(CBLocation.Default);
			Chartboost.showInterstitial(CBLocation.Default);

		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}



}
