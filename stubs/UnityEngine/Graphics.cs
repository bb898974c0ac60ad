// Stand-in for Unity's rendering, sprites, textures, colliders and sound: the members called, no more.
// Pixels are really stored, read and written; nothing is drawn, and the speaker only counts its plays.

namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public int sortingOrder;
	}
	
	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}
	
	public class Collider2D : Component {
		public bool enabled = true;
	}
	
	public class AudioSource : Component {
		/// <summary>
		/// How often Play was called: what the speaker would have sounded.
		/// </summary>
		public int plays;
		
		public void Play ()
		{
			plays++;
		}
	}
	
	/// <summary>
	/// A sprite showing the whole of its texture.
	/// </summary>
	public class Sprite : Object {
		public Texture2D texture;
		
		public Sprite (Texture2D texture)
		{
			this.texture = texture;
		}
		
		protected override Object Copy ()
		{
			return new Sprite (Instantiate (texture) as Texture2D) { name = name };
		}
	}
	
	/// <summary>
	/// Pixels row by row, pixel (0, 0) at the bottom left.
	/// </summary>
	public class Texture2D : Object {
		public readonly int width;
		public readonly int height;
		Color[] pixels;
		
		public Texture2D (int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
		
		public Color GetPixel (int x, int y)
		{
			return pixels[y * width + x];
		}
		
		public void SetPixel (int x, int y, Color color)
		{
			pixels[y * width + x] = color;
		}
		
		/// <summary>
		/// Uploads the pixels to the graphics card; the stand-in has none, and reads its pixels directly.
		/// </summary>
		public void Apply ()
		{
		}
		
		protected override Object Copy ()
		{
			Texture2D copy = (Texture2D)MemberwiseClone ();
			copy.pixels = (Color[])pixels.Clone ();
			return copy;
		}
	}
}
