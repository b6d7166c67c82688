/*
 * Runs one race. Start freezes runner animations and schedules the GET, SET, GO countdown, and go
 * sets gameReady, which lets Update advance the clock. Update then moves the player at a
 * tap-driven speed and four opponents at fixed speeds, and records each finish in order into the
 * parallel Results and nameOfplayer arrays. Once all five finish, show spawns the result board,
 * and the static indexes tell Result which rows to highlight.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using ChartboostSDK;
using System;

public class PlayerControl : MonoBehaviour {


	public GameObject go_timer1;
	public GameObject go_timer2;
	public GameObject go_timer3;
	public GameObject go_timer4;
	public GameObject go_timer5;
	public GameObject go_but1;
	public GameObject go_but2;

	public GameObject O_Player2;
	public GameObject O_Player3;
	public GameObject O_Player4;
	public GameObject O_Player5;
	public GameObject resultBoard;
	public GameObject PistolSound;
	public GameObject WinningSound;
	public GameObject message;

	public float timer;
	public float speed;
	public float o_speed2;
	public float o_speed3;
	public float o_speed4;
	public float o_speed5;
	public bool reached;
	public bool reached2;
	public bool reached3;
	public bool reached4;
	public bool reached5;
	public bool onHold;
	public bool gameReady; 		
	private Transform myTransform;
	private GameObject[] players;

	/// <summary>
	/// Results and nameOfplayer are parallel: slot n holds the time and label of the runner who
	/// finished in place n+1.
	/// </summary>
	public string[] Results;
	public string[] nameOfplayer;
	public int arrayIndex;
	public int lengthOfArray;
	public float [] ranking;
	/// <summary>
	/// Static so Result can read the finishing places of the player and CHAMP without a reference.
	/// </summary>
	public static int youArrayIndex;
	public static int champArrayIndex;
	// Use this for initialization
	void Start () 
	{
		arrayIndex = 0;
		lengthOfArray = 5;
		Results = new string[lengthOfArray];
		nameOfplayer = new string[lengthOfArray];
		ranking = new float [lengthOfArray];
		players = GameObject.FindGameObjectsWithTag ("Player");
		myTransform = transform;
		timer = 0;
		reached = false;
		reached2 = false;
		reached3 = false;
		reached4 = false;
		reached5 = false;
		onHold = false;
		gameReady = false;
		speed = 0.6f;
		// Opponent speeds in units per second; o_speed3 is fixed, while the others are drawn anew
		// each race from about 0.85 to 1.07.
		o_speed2 = UnityEngine.Random.Range (0.85f, 1.074f);
		o_speed3 = 1.0881f;
		o_speed4 = UnityEngine.Random.Range (0.85f, 1.07f);
		o_speed5 = UnityEngine.Random.Range (0.85f, 1.073f);
		// Countdown: GET now and again at 1s, SET at 2s, GO at 3s, and the text is cleared at 4s.
		onYourMark ();
		Invoke ("onYourMark", 1f);
		Invoke ("getSet", 2f);
		Invoke ("go", 3f);
		Invoke ("go_disable", 4f);
		foreach (GameObject player in players)
		{
			player.GetComponent<Animator>().enabled = false;
		}
	}

	void onYourMark()
	{
	    message.GetComponent<TextMesh>().text = "GET";
	}
	void getSet()
	{
		message.GetComponent<TextMesh>().text = "SET";
	}
	void go()
	{
		Instantiate(PistolSound);
		message.GetComponent<TextMesh>().text = "GO !!";
		gameReady = true;
		foreach (GameObject player in players)
		{
			player.GetComponent<Animator>().enabled = true;
		}
	}
	void go_disable()
	{
		message.GetComponent<TextMesh>().text = string.Empty;
	}

	// Update is called once per frame
	void Update () 
	{


		if (gameReady) 
		{
			
		// Resets the buttons each frame, undoing the red that a touched collider gets below.
		go_but1.renderer.material.color = Color.white;
		go_but2.renderer.material.color = Color.white;
		timer+= Time.deltaTime;
		if (!reached) {
			// Each clock runs until its runner finishes; the player's clock shows two decimals,
			// the others show three.
			go_timer1.GetComponent<TextMesh> ().text = Math.Round (timer, 2).ToString ();
					}
		if (!reached2) {
			go_timer2.GetComponent<TextMesh>().text = Math.Round (timer, 3).ToString();
					}	
		if (!reached3) {
			go_timer3.GetComponent<TextMesh> ().text = Math.Round (timer, 3).ToString ();
		}
		if (!reached4) {
			go_timer4.GetComponent<TextMesh> ().text = Math.Round (timer, 3).ToString ();
		}
		if (!reached5) {
			go_timer5.GetComponent<TextMesh> ().text = Math.Round (timer, 3).ToString (); 
		}
		// onHold clears only when no finger is down, so a held touch adds speed once and each
		// boost needs a new tap.
		if (Input.touches.Length <= 0) 
		{
			onHold = false;

		} 

		else 
		{

			for (int i = 0; i < Input.touchCount; ++i) {

				Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch (i).position);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit, 100))
				{
					if (hit.collider.name == "restart") {
						Application.LoadLevel (0);
					}


					Debug.DrawLine (ray.origin, hit.point);
					hit.collider.renderer.material.color = Color.red;


					if (hit.collider.name == "button1" || hit.collider.name == "button2") {
						if (!onHold) {
							if (speed < 1.22f) {
								// At 60 frames per second each tap adds 1.22 × 0.0167 ≈ 0.02; the
								// check lets speed pass 1.22 by at most one boost.
								speed += 1.22f * Time.deltaTime;
							}
							onHold = true;
						}
					}

				}
			}
		}
		if (speed > 0.5f) 
			{
				speed -= 0.05f * Time.deltaTime;
				}
		
		myTransform.Translate (Vector3.up * speed * Time.deltaTime);
		
		O_Player2.transform.Translate (Vector3.up * o_speed2 * Time.deltaTime);
	    O_Player3.transform.Translate (Vector3.up * o_speed3 * Time.deltaTime);
		O_Player4.transform.Translate (Vector3.up * o_speed4 * Time.deltaTime);
		O_Player5.transform.Translate (Vector3.up * o_speed5 * Time.deltaTime);

		
		// The finish line is local y 6.1, and the reached flags record each runner once. If
		// several runners cross in one frame, they are ranked in this check order.
		if (myTransform.localPosition.y > 6.1f && !reached) {
			// The winning sound plays for a first or second place finish.
			if (arrayIndex == 0 || arrayIndex == 1)
			{
				Instantiate(WinningSound);
			}
			reached = true;
			Results[arrayIndex] = Math.Round (timer, 4).ToString();
			nameOfplayer[arrayIndex] = "YOU";
			youArrayIndex = arrayIndex;
			arrayIndex++;
			// The score is the time in ten-thousandths: 9.87654 s rounds to 9.8765 and reports
			// 98765.
			long score = Convert.ToInt64(Math.Round (timer, 4) * 10000);
			Social.ReportScore(score, "LEADERBOARD_ID_PLACEHOLDER", (bool success) =>
			 {
			});
		}
		if (O_Player2.transform.localPosition.y > 6.1f && !reached2) {
			reached2 = true;
			Results[arrayIndex] = Math.Round (timer, 4).ToString();
			nameOfplayer[arrayIndex] = "P 1";
			arrayIndex++;
		}
		if (O_Player3.transform.localPosition.y > 6.1f && !reached3) {
			reached3 = true;
			// Unlike the other runners, CHAMP's clock text is set to the four-decimal finish time.
			go_timer3.GetComponent<TextMesh>().text = Math.Round (timer, 4).ToString();
			Results[arrayIndex] = Math.Round (timer, 4).ToString();
			Debug.Log (Math.Round (timer, 4).ToString ());
			champArrayIndex = arrayIndex;
			nameOfplayer[arrayIndex] = "CHAMP";
			arrayIndex++;
		}
		if (O_Player4.transform.localPosition.y > 6.1f && !reached4) {
			reached4 = true;
			Results[arrayIndex] = Math.Round (timer, 4).ToString();
			nameOfplayer[arrayIndex] = "P 2";
			arrayIndex++;
		}
		if (O_Player5.transform.localPosition.y > 6.1f && !reached5) {
			reached5 = true;
			Results[arrayIndex] = Math.Round (timer, 4).ToString();
			nameOfplayer[arrayIndex] = "P 3";
			arrayIndex++;
		}
		if (arrayIndex == lengthOfArray) 
		{
			// Moving arrayIndex past 5 makes this block run once, so show is scheduled only once.
			arrayIndex = 6;
			Debug.Log (nameOfplayer[0].ToString() + "---" + Results[0].ToString());
			Debug.Log (nameOfplayer[1].ToString() + "---" + Results[1].ToString());
			Debug.Log (nameOfplayer[2].ToString() + "---" + Results[2].ToString());
			Debug.Log (nameOfplayer[3].ToString() + "---" + Results[3].ToString());
			Debug.Log (nameOfplayer[4].ToString() + "---" + Results[4].ToString());
			Invoke("show", 2f);

		}
		} 

		
	}


	void show()
	{
		// Hides the two tap buttons behind the board, finding them by name.
		Instantiate (resultBoard);
		GameObject.Find("button1").renderer.enabled = false;
		GameObject.Find("button2").renderer.enabled = false;
	}
}
