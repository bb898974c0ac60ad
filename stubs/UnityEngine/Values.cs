// Stand-in for Unity's value types: the members called, no more.

namespace UnityEngine {
	public struct Color {
		public float r, g, b, a;
		
		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}
	
	public struct Vector2 {
		public float x, y;
		
		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}
	
	public struct Vector3 {
		public float x, y, z;
		
		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public void Set (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}
	
	public struct Rect {
		public float x, y, width, height;
		/// <summary>
		/// xMax and yMax are read-only here, while Unity's Rect also lets them be set.
		/// </summary>
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		
		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
