using UnityEngine;
/// <summary>
/// Behaviour with empty Start, Update and onMouseDown; it does nothing.
/// </summary>
public class Back_Script : MonoBehaviour {
	void Start () {}
	
	// Update is called once per frame
	void Update () {}
	void onMouseDown () {}
}
