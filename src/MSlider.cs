using UnityEngine;

/// <summary>
/// A bar filled from 0 to 1, shown as its x scale.
/// </summary>
public class MSlider : MSprite {
	public float value
	{
		get { return transform.localScale.x; }
		set { transform.localScale = new Vector3(value, transform.localScale.y, transform.localScale.z); }
	}
}
