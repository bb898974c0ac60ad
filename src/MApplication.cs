using UnityEngine;

/// <summary>
/// The application as a whole: what the screen shows of the world.
/// </summary>
public class MApplication {
	public static readonly MApplication instance = new MApplication();
	
	/// <summary>
	/// The world rectangle that the screen shows, at 100 pixels to a unit, centred on the origin.
	/// </summary>
	public Rect worldViewArea
	{
		get { return new Rect(-Screen.width / 200f, -Screen.height / 200f, Screen.width / 100f, Screen.height / 100f); }
	}
}
