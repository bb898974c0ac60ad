// Stand-in for the parts of Unity that face the machine: the screen, the built game's resources,
// levels, keys, GUI text and the Android bridge. None of these devices is here; the members called, no more.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;

namespace UnityEngine {
	/// <summary>
	/// The stand-in's screen, in pixels.
	/// </summary>
	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 800; } }
	}
	
	public static class Resources {
		/// <summary>
		/// Decodes Resources/path.png beside the built program, or returns null when there is none.
		/// </summary>
		public static T Load<T> (string path) where T : Object
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists (file))
				return null;
			ImageResult image = ImageResult.FromMemory (File.ReadAllBytes (file), ColorComponents.RedGreenBlueAlpha);
			Texture2D texture = new Texture2D (image.Width, image.Height);
			for (int y = 0; y < image.Height; y++)
			{
				for (int x = 0; x < image.Width; x++)
				{
					// The file's first row is the top, the texture's row 0 the bottom.
					int i = ((image.Height - 1 - y) * image.Width + x) * 4;
					texture.SetPixel (x, y, new Color (image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f));
				}
			}
			return new Sprite (texture) { name = path } as T;
		}
	}
	
	public static class Application {
		/// <summary>
		/// The level last loaded. The levels themselves are not part of this project, so loading one
		/// only records its name.
		/// </summary>
		public static string loadedLevelName { get; private set; }
		
		public static void LoadLevel (string name)
		{
			loadedLevelName = name;
		}
		
		/// <summary>
		/// Starts the level of that name with an empty scene, for the host to fill.
		/// </summary>
		public static void NewScene (string name)
		{
			GameObject.scene.Clear ();
			loadedLevelName = name;
		}
	}
	
	public enum KeyCode {
		Escape
	}
	
	public static class Input {
		/// <summary>
		/// The keys that the host pressed in this frame.
		/// </summary>
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		
		public static bool GetKeyDown (KeyCode key)
		{
			return keysDown.Contains (key);
		}
	}
	
	public static class GUI {
		/// <summary>
		/// Draws by writing the text to standard output.
		/// </summary>
		public static void Label (Rect position, string text)
		{
			Console.WriteLine ("GUI.Label: " + text);
		}
	}
	
	/// <summary>
	/// The bridge to an Android Java class. No machine here runs Android: it writes each call it is
	/// asked for to standard output.
	/// </summary>
	public class AndroidJavaObject : IDisposable {
		readonly string className;
		
		public AndroidJavaObject (string className, params object[] args)
		{
			this.className = className;
		}
		
		public void CallStatic (string methodName, params object[] args)
		{
			Console.WriteLine ("Android: " + className + "." + methodName + "(" + string.Join (", ", args) + ")");
		}
		
		/// <summary>
		/// Releases the Java reference; the stand-in holds none.
		/// </summary>
		public void Dispose ()
		{
		}
	}
}
