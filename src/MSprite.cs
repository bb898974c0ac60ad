using UnityEngine;

public class MSprite : MUIComponent {
	public float height
	{
		get { return size.y; }
	}
	
	/// <summary>
	/// Its centre's y in the world.
	/// </summary>
	public float y
	{
		get { return transform.position.y; }
		set { transform.position = new Vector3(transform.position.x, value, transform.position.z); }
	}
}
