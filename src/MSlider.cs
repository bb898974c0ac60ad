using UnityEngine;

/// <summary>
/// A bar filled from 0 to 1, shown as its x scale.
/// </summary>
public class MSlider : MSprite {
	float fill;
	
	public float value
	{
		get { return fill; }
		set
		{
			fill = value;
			transform.localScale = new Vector3(value, transform.localScale.y, transform.localScale.z);
		}
	}
}
