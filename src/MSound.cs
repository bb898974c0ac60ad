using UnityEngine;

/// <summary>
/// A named sound: the AudioSource on its object.
/// </summary>
public class MSound : MonoBehaviour {
	public void play ()
	{
		GetComponent<AudioSource>().Play();
	}
}
