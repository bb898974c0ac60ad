using UnityEngine;

/// <summary>
/// The host's part, which Unity plays in the game: it builds the Game scene's objects, runs the
/// frames and delivers taps and keys.
/// </summary>
public static class Host {
	public static readonly string[] layers = { "Hands", "Formas", "Laks", "Pictures", "Stickers", "Jeweleries", "Rings" };
	public static readonly string[] buttons = { "PauseBtn", "formas", "hands", "laks", "pictures", "stickers", "jeweleries", "rings",
		"up_btn_1", "menu_item_1", "menu_item_2", "menu_item_3", "menu_item_4", "down_btn_1", "back_btn_1" };
	public static FullScreenBanner banner;
	
	/// <summary>
	/// Builds the scene, starts it and runs its first frame.
	/// </summary>
	public static void Start ()
	{
		Application.NewScene("Game");
		foreach (string name in layers)
			Make<MSprite>(name, 1024, 1024);
		Make<MSlider>("Slider", 512, 32);
		foreach (string name in buttons)
			Make<MButton>(name, 128, name.EndsWith("_btn_1") && name != "back_btn_1" ? 64 : 128).gameObject.AddComponent<Collider2D>();
		GameObject.Find("Hands").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("game2/hand/1");
		foreach (string name in new[] { "DownSnd", "UpSnd" })
		{
			GameObject sound = new GameObject(name);
			sound.AddComponent<AudioSource>();
			sound.AddComponent<MSound>();
		}
		banner = new GameObject("Banner").AddComponent<FullScreenBanner>();
		banner.DebugMode = true;
		new GameObject("Game").AddComponent<Game>();
		
		Send("Awake");
		Send("Start");
		Frame();
	}
	
	static T Make<T> (string name, int width, int height) where T : MUIComponent, new()
	{
		GameObject part = new GameObject(name);
		part.AddComponent<SpriteRenderer>().sprite = new Sprite(new Texture2D(width, height)) { name = "blank" };
		return part.AddComponent<T>();
	}
	
	static void Send (string message)
	{
		foreach (Transform part in Object.FindObjectsOfType<Transform>())
			part.gameObject.SendMessage(message);
	}
	
	public static void Frame ()
	{
		Send("Update");
		Send("OnGUI");
		Input.keysDown.Clear();
	}
	
	/// <summary>
	/// A press and a release over the object, delivered only while its Collider2D is enabled; then a frame.
	/// </summary>
	public static void Tap (string name)
	{
		GameObject part = GameObject.Find(name);
		if (part.GetComponent<Collider2D>().enabled)
		{
			part.SendMessage("OnMouseDown");
			part.SendMessage("OnMouseUpAsButton");
		}
		Frame();
	}
	
	public static void Press (KeyCode key)
	{
		Input.keysDown.Add(key);
		Frame();
	}
}
