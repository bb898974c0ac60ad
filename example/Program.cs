using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the Game scene, then takes the words of the command line in turn: a button's name taps
/// it, Escape presses the back key, banner shows the full-screen ad. After each, it prints what a
/// player would see.
/// </summary>
public static class Program {
	static void Main (string[] words)
	{
		Console.WriteLine("> start");
		Host.Start();
		PrintLayout();
		Print();
		foreach (string word in words)
		{
			Console.WriteLine("> " + word);
			if (word == "Escape")
				Host.Press(KeyCode.Escape);
			else if (word == "banner")
			{
				Host.banner.Show();
				Host.Frame();
			}
			else if (Host.buttons.Contains(word))
				Host.Tap(word);
			else
				Console.WriteLine("no such button: " + word);
			Print();
		}
	}
	
	static T Get<T> (string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}
	
	static void PrintLayout ()
	{
		string[] column = { "up_btn_1", "menu_item_1", "menu_item_2", "menu_item_3", "menu_item_4", "down_btn_1" };
		Rect view = MApplication.instance.worldViewArea;
		MSprite top = Get<MSprite>("up_btn_1");
		MSprite bottom = Get<MSprite>("down_btn_1");
		MSprite hands = Get<MSprite>("Hands");
		Console.WriteLine("  layout: view " + F(view.width) + " x " + F(view.height)
			+ "; column scales " + string.Join(" ", column.Select(name => F(Get<Transform>(name).localScale.y)).Distinct())
			+ ", baseScales " + string.Join(" ", column.Select(name => F(Get<MButton>(name).baseScale.y)).Distinct())
			+ ", heights " + F(column.Sum(name => Get<MSprite>(name).height)) + " from " + F(top.y + top.height / 2) + " to " + F(bottom.y - bottom.height / 2)
			+ "; layer scales " + string.Join(" ", Host.layers.Select(name => F(Get<Transform>(name).localScale.y)).Distinct())
			+ ", Hands' top right (" + F(hands.transform.position.x + hands.height / 2) + ", " + F(hands.y + hands.height / 2) + ") of view's (" + F(view.xMax) + ", " + F(view.yMax) + ")");
		Console.WriteLine("  Slider: value " + F(Get<MSlider>("Slider").value) + ", sprite " + Name(Get<SpriteRenderer>("Slider").sprite));
	}
	
	static string F (float value)
	{
		return value.ToString("0.####");
	}
	
	static string Name (Sprite sprite)
	{
		return sprite == null ? "-" : sprite.name;
	}
	
	static string Hex (Texture2D texture, int x, int y)
	{
		Color c = texture.GetPixel(x, y);
		return "#" + string.Concat(new[] { c.r, c.g, c.b, c.a }.Select(v => ((int)Math.Round(v * 255)).ToString("x2")));
	}
	
	/// <summary>
	/// The layers shown, the nail's colour inside drow's two rectangles and outside them, the slots'
	/// icons, the buttons that take taps, the sounds played and the level loaded.
	/// </summary>
	static void Print ()
	{
		foreach (string name in Host.layers.Where(name => Get<Renderer>(name).enabled))
		{
			Sprite sprite = Get<SpriteRenderer>(name).sprite;
			string nail = name == "Laks" || name == "Pictures" ? " nail " + Hex(sprite.texture, 500, 500) + " " + Hex(sprite.texture, 600, 1000) + ", outside " + Hex(sprite.texture, 100, 100) : "";
			Console.WriteLine("  " + name + ": " + Name(sprite) + nail);
		}
		if (Get<Renderer>("menu_item_1").enabled)
			Console.WriteLine("  slots: " + string.Join(" ", Enumerable.Range(1, 4).Select(i => Name(Get<SpriteRenderer>("menu_item_" + i).sprite))));
		Console.WriteLine("  taps: " + string.Join(" ", Host.buttons.Where(name => Get<Collider2D>(name).enabled)));
		Console.WriteLine("  sounds: DownSnd " + Get<AudioSource>("DownSnd").plays + ", UpSnd " + Get<AudioSource>("UpSnd").plays + "; level " + Application.loadedLevelName);
	}
}
