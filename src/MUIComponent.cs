using UnityEngine;

/// <summary>
/// A named part of a scene's UI, drawn by the SpriteRenderer on its object.
/// </summary>
public class MUIComponent : MonoBehaviour {
	public enum AligmentType {
		TOP_RIGHT
	}
	
	/// <summary>
	/// Its sprite's size in world units at its current scale, 100 pixels to a unit; nothing without a sprite.
	/// </summary>
	protected Vector2 size
	{
		get
		{
			Sprite sprite = GetComponent<SpriteRenderer>().sprite;
			if (sprite == null)
				return new Vector2(0, 0);
			return new Vector2(sprite.texture.width / 100f * transform.localScale.x, sprite.texture.height / 100f * transform.localScale.y);
		}
	}
	
	/// <summary>
	/// Puts its corner on the same corner of the view, moved by offset pixels.
	/// </summary>
	public void setAligment(AligmentType type, Vector2 offset)
	{
		Rect view = MApplication.instance.worldViewArea;
		Vector2 extent = size;
		transform.position = new Vector3(view.xMax + offset.x / 100f - extent.x / 2, view.yMax + offset.y / 100f - extent.y / 2, transform.position.z);
	}
}
