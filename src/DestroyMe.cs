/*
 * Destroys its own GameObject once time seconds have passed after Start.
 */
using UnityEngine;

public class DestroyMe : MonoBehaviour {

	public float time = 1f;

	void Start () 
	{
		Invoke ("Destr", time);
	}

	void Destr()
	{
		Destroy (gameObject);
	}

}
