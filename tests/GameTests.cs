/*
 * Plays the Game scene through the host and checks what a player would see: the layers, slot
 * icons, nail colours, taps taken, sounds, level and printed output. The stub scene, keys and
 * console are static. Each test's new instance rebuilds the scene with Host.Start, which clears
 * the old objects, and the assembly attribute stops tests from running at once and emptying each
 * other's scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the Game scene as the example does, then plays it through the host's taps and keys.
/// </summary>
public class GameTests {
	static readonly string[] categories = { "formas", "hands", "laks", "pictures", "stickers", "jeweleries", "rings" };
	
	public GameTests ()
	{
		Host.Start();
	}
	
	/// <summary>
	/// An unknown name makes Find return null, so this throws NullReferenceException rather than
	/// failing an assertion.
	/// </summary>
	static T Get<T> (string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}
	
	static Sprite SpriteOf (string name)
	{
		return Get<SpriteRenderer>(name).sprite;
	}
	
	/// <summary>
	/// A pixel of the art file, which is one flat colour.
	/// </summary>
	static Color Art (string path)
	{
		return Resources.Load<Sprite>(path).texture.GetPixel(0, 0);
	}
	
	/// <summary>
	/// Asserts the layer's nail colour inside drow's two rectangles, and the shape's colour outside them.
	/// </summary>
	static void AssertNail (string layer, string paint, string shape)
	{
		// GetPixel reads entry y × width + x, so on a 1024-wide texture (600, 1000) is entry
		// 1024600.
		Texture2D texture = SpriteOf(layer).texture;
		Assert.Equal(Art(paint), texture.GetPixel(500, 500));
		Assert.Equal(Art(paint), texture.GetPixel(600, 1000));
		Assert.Equal(Art(shape), texture.GetPixel(100, 100));
		Assert.Equal(Art(shape), texture.GetPixel(500, 0));
	}
	
	/// <summary>
	/// What the action writes to standard output.
	/// </summary>
	static string Output (Action action)
	{
		TextWriter console = Console.Out;
		// NewLine "\n" keeps WriteLine's output equal to the banner test's strings on any
		// platform; SetOut is process-wide, another reason the tests run one at a time.
		StringWriter output = new StringWriter() { NewLine = "\n" };
		Console.SetOut(output);
		action();
		Console.SetOut(console);
		return output.ToString();
	}
	
	static void Taps (params string[] names)
	{
		foreach (string name in names)
			Host.Tap(name);
	}
	
	[Fact]
	public void StartShowsHandAndPolishedShapeWithSubmenuHidden ()
	{
		Assert.Equal("game2/hand/1", SpriteOf("Hands").name);
		Assert.True(Get<Renderer>("Hands").enabled && Get<Renderer>("Laks").enabled);
		Assert.All(new[] { "Formas", "Pictures", "Stickers", "Jeweleries", "Rings" }, name => Assert.False(Get<Renderer>(name).enabled));
		AssertNail("Laks", "game2/lak/4", "game2/forma/4");
		Assert.Equal(categories.Concat(new[] { "PauseBtn" }).OrderBy(name => name), Host.buttons.Where(name => Get<Collider2D>(name).enabled).OrderBy(name => name));
		// Host.Make gave the Slider a blank sprite; the test expects the game's start to have
		// removed it.
		Assert.Null(SpriteOf("Slider"));
	}
	
	[Theory]
	[InlineData("formas", "forma")]
	[InlineData("hands", "hand")]
	[InlineData("laks", "lak")]
	[InlineData("pictures", "picture")]
	[InlineData("stickers", "sticker")]
	[InlineData("jeweleries", "jewelery")]
	[InlineData("rings", "ring")]
	public void CategoryHidesItsButtonsAndShowsPageOneIcons (string category, string kind)
	{
		Host.Tap(category);
		
		Assert.All(categories, name => Assert.False(Get<Renderer>(name).enabled || Get<Collider2D>(name).enabled));
		Assert.Equal(Enumerable.Range(1, 4).Select(i => "game2/" + kind + "/icon/" + i), Enumerable.Range(1, 4).Select(i => SpriteOf("menu_item_" + i).name));
		Assert.True(Get<Renderer>("back_btn_1").enabled && Get<Collider2D>("down_btn_1").enabled);
		// A hidden category button takes no tap.
		Host.Tap(category == "hands" ? "rings" : "hands");
		Assert.Equal("game2/" + kind + "/icon/1", SpriteOf("menu_item_1").name);
	}
	
	[Fact]
	public void PagingStopsAtTheLastAndFirstPages ()
	{
		Taps("stickers", "down_btn_1");
		// The tests expect four items per page, with slot s of page p showing item (p − 1) × 4 +
		// s: page 2 slot 1 is sticker 5, and there is no sixth to eighth sticker.
		Assert.Equal(new[] { "game2/sticker/icon/5", null, null, null }, Enumerable.Range(1, 4).Select(i => SpriteOf("menu_item_" + i)?.name));
		Host.Tap("down_btn_1");
		Assert.Equal("game2/sticker/icon/5", SpriteOf("menu_item_1").name);
		Taps("up_btn_1", "up_btn_1");
		Assert.Equal("game2/sticker/icon/1", SpriteOf("menu_item_1").name);
		Host.Tap("menu_item_2");
		Assert.Equal("game2/sticker/2", SpriteOf("Stickers").name);
	}
	
	[Fact]
	public void PolishIsPaintedOntoTheNailAndRemembered ()
	{
		Taps("laks", "menu_item_2");
		AssertNail("Laks", "game2/lak/2", "game2/forma/4");
		// Each layer paints its own copy of the shape.
		Assert.Equal(Art("game2/forma/4"), SpriteOf("Formas").texture.GetPixel(500, 500));
		
		// A new shape gets the last polish painted again.
		Taps("back_btn_1", "formas", "menu_item_1");
		// Page 1 slot 1 is shape 1, and the polish 2 chosen before must be painted onto it again.
		Assert.Equal("game2/forma/1", SpriteOf("Formas").name);
		AssertNail("Laks", "game2/lak/2", "game2/forma/1");
	}
	
	[Fact]
	public void NewShapeGetsTheLastPictureAgain ()
	{
		Taps("pictures", "menu_item_3", "back_btn_1", "formas", "down_btn_1", "menu_item_1");
		Assert.True(Get<Renderer>("Pictures").enabled);
		AssertNail("Pictures", "game2/picture/3", "game2/forma/5");
	}
	
	[Fact]
	public void TransparentPartOfTheShapeStaysUnpaintedButAnEarlierPaintBlocksNothing ()
	{
		SpriteOf("Formas").texture.SetPixel(500, 500, new Color(0, 0, 0, 0));
		// As an earlier polish with a transparent part would leave it.
		SpriteOf("Laks").texture.SetPixel(501, 500, new Color(0, 0, 0, 0));
		Taps("laks", "menu_item_1");
		Assert.Equal(0, SpriteOf("Laks").texture.GetPixel(500, 500).a);
		// The cleared Laks pixel is repainted, so the expected mask is the shape's alpha, not what
		// the Laks texture held.
		Assert.Equal(Art("game2/lak/1"), SpriteOf("Laks").texture.GetPixel(501, 500));
	}
	
	[Theory]
	[InlineData("hands", "Hands", "hand")]
	[InlineData("jeweleries", "Jeweleries", "jewelery")]
	[InlineData("rings", "Rings", "ring")]
	public void ItemReplacesItsLayerAndAnEmptySlotChangesNothing (string category, string layer, string kind)
	{
		Taps(category, "menu_item_4");
		Assert.True(Get<Renderer>(layer).enabled);
		Assert.Equal("game2/" + kind + "/4", SpriteOf(layer).name);
		
		// Page 2 slot 3 would be item 7; the test treats it as empty, so the layer keeps item 4.
		Taps("down_btn_1", "menu_item_3");
		Assert.Equal("game2/" + kind + "/4", SpriteOf(layer).name);
	}
	
	[Fact]
	public void EmptyPolishSlotPaintsAndForgetsNothing ()
	{
		Taps("laks", "down_btn_1");
		// The stub's SendMessage catches a script's exception and only prints "Exception in …", so
		// the output is scanned to catch a throw during this tap.
		Assert.DoesNotContain("Exception", Output(() => Host.Tap("menu_item_2")));
		AssertNail("Laks", "game2/lak/4", "game2/forma/4");
		Taps("back_btn_1", "formas", "menu_item_1");
		AssertNail("Laks", "game2/lak/4", "game2/forma/1");
	}
	
	[Fact]
	public void BackButtonAndEscapeCloseTheSubmenuThenEscapeLeaves ()
	{
		Taps("rings", "back_btn_1");
		Assert.True(Get<Collider2D>("rings").enabled && !Get<Collider2D>("menu_item_1").enabled);
		
		Host.Tap("rings");
		// Frame clears keysDown after the frame, so each Press is seen by one Update only.
		Host.Press(KeyCode.Escape);
		Assert.True(Get<Collider2D>("rings").enabled && !Get<Renderer>("menu_item_1").enabled);
		Assert.Equal("Game", Application.loadedLevelName);
		
		Host.Press(KeyCode.Escape);
		Assert.Equal("Menu", Application.loadedLevelName);
	}
	
	[Fact]
	public void PauseSoundsOnPressAndReleaseThenLoadsMenu ()
	{
		GameObject pause = GameObject.Find("PauseBtn");
		// Messages go straight to PauseBtn instead of through Host.Tap, so the sounds and level
		// can be checked between press and release.
		pause.SendMessage("OnMouseDown");
		Assert.Equal((1, 0), (Get<AudioSource>("DownSnd").plays, Get<AudioSource>("UpSnd").plays));
		Assert.Equal("Game", Application.loadedLevelName);
		pause.SendMessage("OnMouseUpAsButton");
		Assert.Equal((1, 1), (Get<AudioSource>("DownSnd").plays, Get<AudioSource>("UpSnd").plays));
		Assert.Equal("Menu", Application.loadedLevelName);
	}
	
	[Fact]
	public void FirstFrameFillsTheViewHeightAndFitsTheHand ()
	{
		// The stub screen is 1280 × 800 pixels, so the view runs from (-6.4, -4) to (6.4, 4).
		Rect view = MApplication.instance.worldViewArea;
		string[] column = { "up_btn_1", "menu_item_1", "menu_item_2", "menu_item_3", "menu_item_4", "down_btn_1" };
		float scale = Get<Transform>("up_btn_1").localScale.y;
		// MButton.Awake records (1, 1), the scale Host.Make leaves, because Awake is sent before
		// Start and the frame; baseScale must follow the layout's scale, or a release would
		// restore the old size.
		Assert.All(column, name => Assert.Equal(scale, Get<MButton>(name).baseScale.y));
		// With Host.Make's blank textures the column is 0.64 + 4 × 1.28 + 0.64 = 6.4 units at
		// scale 1, so a scale of 1.25 would fill the 8-unit view; the last argument compares to 4
		// decimals.
		Assert.Equal(view.height, column.Sum(name => Get<MSprite>(name).height), 4);
		Assert.Equal(view.yMax, Get<MSprite>("up_btn_1").y + Get<MSprite>("up_btn_1").height / 2, 4);
		Assert.Equal(view.y, Get<MSprite>("down_btn_1").y - Get<MSprite>("down_btn_1").height / 2, 4);
		
		Assert.All(Host.layers, name => {
			// A 1024-pixel layer is 10.24 units at scale 1, so 8 / 10.24 = 0.78125 makes it as
			// tall as the view.
			Assert.Equal(view.height / 10.24f, Get<Transform>(name).localScale.x, 4);
			// Half the height serves as half the width, so the layers are taken as square; the
			// right edge is expected at 6.4 − 3.98 = 2.42.
			Assert.Equal(view.xMax - 3.98f, Get<Transform>(name).position.x + Get<MSprite>(name).height / 2, 4);
			Assert.Equal(view.yMax, Get<MSprite>(name).y + Get<MSprite>(name).height / 2, 4);
		});
	}
	
	[Fact]
	public void ButtonReturnsToItsBaseScaleAfterAPress ()
	{
		GameObject down = GameObject.Find("down_btn_1");
		Vector2 baseScale = down.GetComponent<MButton>().baseScale;
		down.SendMessage("OnMouseDown");
		Assert.True(down.transform.localScale.y < baseScale.y);
		down.SendMessage("OnMouseUpAsButton");
		Assert.Equal((baseScale.x, baseScale.y), (down.transform.localScale.x, down.transform.localScale.y));
	}
	
	[Theory]
	[InlineData(true, "Android: com.am.unity.Events.showInterstitial()\nGUI.Label: Success!\n")]
	[InlineData(false, "Android: com.am.unity.Events.showInterstitial()\n")]
	public void BannerAsksThePluginAndDrawsSuccessOnlyInDebugMode (bool debugMode, string drawn)
	{
		Host.banner.DebugMode = debugMode;
		// Only the banner's own OnGUI is sent, not a whole frame, so no other script's output is
		// captured; the "Android:" and "GUI.Label:" prefixes come from the stub's CallStatic and
		// Label.
		Assert.Equal(drawn, Output(() => {
			Host.banner.Show();
			Host.banner.gameObject.SendMessage("OnGUI");
		}));
	}
}
