using System;
using UnityEngine;

/// <summary>
/// A sprite that takes taps: onDown on a press over it, onClick on a release over it.
/// </summary>
public class MButton : MSprite {
	public Action<MButton> onDown;
	public Action<MButton> onClick;
	/// <summary>
	/// The scale it shows when not pressed.
	/// </summary>
	public Vector2 baseScale;
	
	void Awake ()
	{
		baseScale = new Vector2(transform.localScale.x, transform.localScale.y);
	}
	
	void OnMouseDown ()
	{
		transform.localScale = new Vector3(baseScale.x * 0.9f, baseScale.y * 0.9f, transform.localScale.z);
		if (onDown != null)
			onDown(this);
	}
	
	void OnMouseUpAsButton ()
	{
		transform.localScale = new Vector3(baseScale.x, baseScale.y, transform.localScale.z);
		if (onClick != null)
			onClick(this);
	}
}
