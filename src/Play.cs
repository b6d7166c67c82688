using UnityEngine;

public class Play : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void RestoreButton()
	{
		renderer.material.color = new Color(1f, 1f, 1f, 1f);
		transform.localScale = new Vector3 (1f, 1f, 1f);
		// Scene 1 loads only after the 0.3-second pressed look has played out.
		Application.LoadLevel (1);
	}

	void OnMouseDown()
	{
		transform.localScale = new Vector3 (0.9f, 0.9f, 1f);
		renderer.material.color = new Color(1f, 1f, 1f, 0.3f);
		Invoke ("RestoreButton", 0.3f);
	}

}
