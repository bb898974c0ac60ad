/*
 * Runs a screen where the player picks a category from a main menu, pages through a four-slot
 * submenu of icons loaded from Resources, and applies the chosen item to a stack of sprite layers.
 * InitGui wires every button, paints a default overlay onto the default shape and advances a
 * loading slider as it goes. The category buttons, the paging buttons and menu_item_click share
 * three pieces of state: state (the category), list_number (the page) and the record of the last
 * lak or picture overlay. drow carries the overlay by copying brush pixels onto the shape's
 * non-transparent pixels. Update runs a one-time layout pass and then routes Escape to
 * HandleBackbutton.
 */
using UnityEngine;

public class Game : MScene {
	/// <summary>
	/// Scratch sprite reused by InitGui, menu_item_click and fill_additional_menu. Each of these
	/// reassigns it before reading it, so its value only matters just after that assignment.
	/// </summary>
	Sprite s;
	/// <summary>
	/// Category chosen on the main menu: formas, laks, jeweleries, rings, hands, pictures or
	/// stickers. It is null until the first pick, and it selects the Resources folder used by
	/// paging, icon filling and item clicks.
	/// </summary>
	string state;
	/// <summary>
	/// Records whether the last overlay came from the lak folder (true) or the picture folder
	/// (false), together with its index. The formas branch of menu_item_click uses both to repaint
	/// that overlay onto a newly chosen shape.
	/// </summary>
	bool last_lak_not_picture;
	int last_lak_not_picture_number;
	/// <summary>
	/// 1-based page of the submenu. Page n covers item indices (n-1)*4+1 through (n-1)*4+4, so page
	/// 2 shows items 5 to 8.
	/// </summary>
	int list_number = 1;
	/// <summary>
	/// Copy of a shape sprite that drow writes into; paint is the brush sprite whose pixels are
	/// copied onto it.
	/// </summary>
	Sprite paint_base;
	Sprite paint;
	/// <summary>
	/// Set by hide_main_menu and cleared by show_main_menu. HandleBackbutton uses it to choose
	/// between leaving the submenu and leaving the scene.
	/// </summary>
	bool main_menu_is_hidden;
	/// <summary>
	/// Keeps the layout pass in Update to a single run.
	/// </summary>
	bool afterscale;
	
	protected override void InitGui()
	{
		GameObject.Find("Slider").GetComponent<MSlider>().value = 0;//0
		base.InitGui();
		
		// Every overlay layer and the whole submenu start hidden, leaving only the main menu
		// buttons; Laks is shown again at the end of InitGui.
		hide_uicomponent("Formas");
		hide_uicomponent("Laks");
		hide_uicomponent("Pictures");
		hide_uicomponent("Stickers");
		hide_uicomponent("Jeweleries");
		hide_uicomponent("Rings");
		hide_additional_menu();
		
		// PauseBtn plays one sound on press; on click it plays another and loads the "Menu" scene.
		getButton("PauseBtn").onDown = delegate (MButton button){
			getSound("DownSnd").play();
		};
		
		getButton("PauseBtn").onClick = delegate (MButton button) {
			getSound("UpSnd").play();
			Application.LoadLevel("Menu");
		};

		// Each category button follows the same pattern: set state, reset to page 1, swap the main
		// menu for the submenu, and fill the four slots with the first four icons of that
		// category.
		getButton("formas").onClick = delegate (MButton button) {

			state = "formas";
			list_number = 1;
			
			hide_main_menu();
			fill_additional_menu();

		};

		getButton("laks").onClick = delegate (MButton button) {
			
			state = "laks";
			list_number = 1;
			
			hide_main_menu();
			fill_additional_menu();
		};

		getButton("jeweleries").onClick = delegate (MButton button) {
			
			state = "jeweleries";
			list_number = 1;
			
			hide_main_menu();
			fill_additional_menu();
		};
		
		getButton("rings").onClick = delegate (MButton button) {
			
			state = "rings";
			list_number = 1;
			
			hide_main_menu();
			fill_additional_menu();
		};

		getButton("hands").onClick = delegate (MButton button) {
			
			state = "hands";
			list_number = 1;
			
			hide_main_menu();
			fill_additional_menu();
		};
		
		// The slider is advanced in steps (0, 0.1, 0.4, 0.5, 0.7, 0.9) as setup progresses, and
		// its image is cleared at the end.
		GameObject.Find("Slider").GetComponent<MSlider>().value = 0.1f;//10

		getButton("pictures").onClick = delegate (MButton button) {
			
			state = "pictures";
			list_number = 1;
			
			hide_main_menu();
			fill_additional_menu();
		};
		
		getButton("stickers").onClick = delegate (MButton button) {
			
			state = "stickers";
			list_number = 1;
			
			hide_main_menu();
			fill_additional_menu();
		};
		
		// Each slot passes its 1-based position; menu_item_click adds the page offset to it.
		getButton("menu_item_1").onClick = delegate (MButton button) {
			
			menu_item_click(1);
		};
		
		getButton("menu_item_2").onClick = delegate (MButton button) {
			
			menu_item_click(2);
		};
		
		getButton("menu_item_3").onClick = delegate (MButton button) {
			
			menu_item_click(3);
		};
		
		getButton("menu_item_4").onClick = delegate (MButton button) {
			
			menu_item_click(4);
		};
		
		GameObject.Find("Slider").GetComponent<MSlider>().value = 0.4f;//40
		
		// Moves forward only if the first icon of the next page exists. On page 1 it checks icon 5
		// (1*4+1); if that icon is missing, or state matches no branch, the page stays as it is.
		getButton("down_btn_1").onClick = delegate (MButton button) {
			
			if (state == "formas" && Resources.Load<Sprite>("game2/forma/icon/" + (list_number * 4 + 1)) != null)
			{
				list_number++;
				fill_additional_menu();
			}
			else if (state == "hands" && Resources.Load<Sprite>("game2/hand/icon/" + (list_number * 4 + 1)) != null)
			{
				list_number++;
				fill_additional_menu();
			}
			else if (state == "laks" && Resources.Load<Sprite>("game2/lak/icon/" + (list_number * 4 + 1)) != null)
			{
				list_number++;
				fill_additional_menu();
			}
			else if (state == "rings" && Resources.Load<Sprite>("game2/ring/icon/" + (list_number * 4 + 1)) != null)
			{
				list_number++;
				fill_additional_menu();
			}
			else if (state == "jeweleries" && Resources.Load<Sprite>("game2/jewelery/icon/" + (list_number * 4 + 1)) != null)
			{
				list_number++;
				fill_additional_menu();
			}
			else if (state == "pictures" && Resources.Load<Sprite>("game2/picture/icon/" + (list_number * 4 + 1)) != null)
			{
				list_number++;
				fill_additional_menu();
			}
			else if (state == "stickers" && Resources.Load<Sprite>("game2/sticker/icon/" + (list_number * 4 + 1)) != null)
			{
				list_number++;
				fill_additional_menu();
			}
		};
		
		GameObject.Find("Slider").GetComponent<MSlider>().value = 0.5f;//50
		
		// Paging back stops at page 1.
		getButton("up_btn_1").onClick = delegate (MButton button) {
			
			if (list_number > 1)
			{
				list_number--;
				fill_additional_menu();
			}
		};
		
		// Returns to the main menu; state and list_number keep their values until the next
		// category pick resets them.
		getButton("back_btn_1").onClick = delegate (MButton button) {
			
			hide_additional_menu();
			show_main_menu();
		};

		distribToLayer();
		// Default shape forma/4 goes into Formas, and separate copies of it go into Laks and
		// Pictures, so the three layers hold distinct Sprite objects for drow to paint. If the
		// resource is missing, the layers keep the sprites they already had.
		s = Resources.Load<Sprite>("game2/forma/4");
		
		if (s != null)
		{
			s = Instantiate (s) as Sprite;
			getUIComponent ("Formas").GetComponent<SpriteRenderer>().sprite = s;
			getUIComponent ("Laks").GetComponent<SpriteRenderer>().sprite = Instantiate (getUIComponent ("Formas").GetComponent<SpriteRenderer>().sprite) as Sprite;
			getUIComponent ("Pictures").GetComponent<SpriteRenderer>().sprite = Instantiate (getUIComponent ("Formas").GetComponent<SpriteRenderer>().sprite) as Sprite;
		}
		
		GameObject.Find("Slider").GetComponent<MSlider>().value = 0.7f;//70
		
		paint_base = Instantiate(getUIComponent ("Laks").GetComponent<SpriteRenderer>().sprite) as Sprite;
		paint = Resources.Load<Sprite>("game2/lak/4");
		drow(paint_base, paint, "Laks");
		
		GameObject.Find("Slider").GetComponent<MSlider>().value = 0.9f;//90
		
		show_uicomponent("Laks");
		last_lak_not_picture = true;
		last_lak_not_picture_number = 4;
		
		GameObject.Find("Slider").GetComponent<SpriteRenderer>().sprite = null;
	}
	
	void show_uicomponent(string name)
	{
		// Toggles only the renderer; buttons use show_button and hide_button, which also switch
		// the collider.
		getUIComponent(name).renderer.enabled = true;
	}
	
	void hide_uicomponent(string name)
	{
		getUIComponent(name).renderer.enabled = false;
	}
	
	/// <summary>
	/// Disabling collider2D along with the renderer keeps a hidden button from being hit through
	/// its collider.
	/// </summary>
	void hide_button(string name)
	{
		getButton(name).renderer.enabled = false;
		getButton(name).collider2D.enabled = false;
	}
	
	void show_button(string name)
	{
		getButton(name).renderer.enabled = true;
		getButton(name).collider2D.enabled = true;
	}
	
	/// <summary>
	/// Covers all seven category buttons and sets the flag that HandleBackbutton reads.
	/// </summary>
	void hide_main_menu()
	{
		hide_button("formas");
		hide_button("hands");
		hide_button("laks");
		hide_button("pictures");
		hide_button("jeweleries");
		hide_button("stickers");
		hide_button("rings");
		
		main_menu_is_hidden = true;
	}
	
	void show_main_menu()
	{
		show_button("formas");
		show_button("hands");
		show_button("laks");
		show_button("pictures");
		show_button("jeweleries");
		show_button("stickers");
		show_button("rings");
		
		main_menu_is_hidden = false;
	}
	
	/// <summary>
	/// Covers the back button, both paging buttons and the four slots. It leaves
	/// main_menu_is_hidden unchanged, so callers pair it with show_main_menu.
	/// </summary>
	void hide_additional_menu()
	{
		hide_button("back_btn_1");
		hide_button("down_btn_1");
		hide_button("up_btn_1");
		hide_button("menu_item_1");
		hide_button("menu_item_2");
		hide_button("menu_item_3");
		hide_button("menu_item_4");
	}
	
	/// <summary>
	/// Called only from fill_additional_menu, so the submenu never appears with stale icons.
	/// </summary>
	void show_additional_menu()
	{
		show_button("back_btn_1");
		show_button("down_btn_1");
		show_button("up_btn_1");
		show_button("menu_item_1");
		show_button("menu_item_2");
		show_button("menu_item_3");
		show_button("menu_item_4");
	}
	
	/// <summary>
	/// Item index = (list_number - 1) * 4 + i; for example, page 3 slot 2 gives item 10. When the
	/// resource is missing, the layer keeps its current sprite; jeweleries, rings and stickers
	/// still show their layer anyway.
	/// </summary>
	void menu_item_click(int i)
	{
		if (state == "formas")
		{
			// A new shape replaces Formas and fresh copies of it replace Laks and Pictures, which
			// wipes any overlay. The overlay is then reapplied from the recorded lak or picture.
			s = Resources.Load<Sprite>("game2/forma/" + ((list_number - 1) * 4 + i));
			
			if (s != null)
			{
				s = Instantiate(s) as Sprite;
				getUIComponent ("Formas").GetComponent<SpriteRenderer>().sprite = s;
				getUIComponent ("Laks").GetComponent<SpriteRenderer>().sprite = Instantiate (getUIComponent ("Formas").GetComponent<SpriteRenderer>().sprite) as Sprite;
				getUIComponent ("Pictures").GetComponent<SpriteRenderer>().sprite = Instantiate (getUIComponent ("Formas").GetComponent<SpriteRenderer>().sprite) as Sprite;
			}
			
			// paint_base is copied from the layer that was just reset to the new shape, so the old
			// overlay is not carried over.
			if (last_lak_not_picture)
			{
				paint_base = Instantiate(getUIComponent ("Laks").GetComponent<SpriteRenderer>().sprite) as Sprite;
				paint = Resources.Load<Sprite>("game2/lak/" + last_lak_not_picture_number);
				drow(paint_base, paint, "Laks");
				show_uicomponent("Laks");
			}
			else
			{
				paint_base = Instantiate(getUIComponent ("Pictures").GetComponent<SpriteRenderer>().sprite) as Sprite;
				paint = Resources.Load<Sprite>("game2/picture/" + last_lak_not_picture_number);
				drow(paint_base, paint, "Pictures");
				show_uicomponent("Pictures");
			}
			
		}
		else if (state == "hands")
		{
			// Hands is never hidden or shown here, unlike the other layers.
			s = Resources.Load<Sprite>("game2/hand/" + ((list_number - 1) * 4 + i));
			
			if (s != null)
			{
				s = Instantiate(s) as Sprite;
				getUIComponent ("Hands").GetComponent<SpriteRenderer>().sprite = s;
			}
		}
		else if (state == "jeweleries")
		{
			s = Resources.Load<Sprite>("game2/jewelery/" + ((list_number - 1) * 4 + i));
			
			if (s != null)
			{
				s = Instantiate(s) as Sprite;
				getUIComponent ("Jeweleries").GetComponent<SpriteRenderer>().sprite = s;
			}
			
			show_uicomponent("Jeweleries");
		}
		else if (state == "rings")
		{
			s = Resources.Load<Sprite>("game2/ring/" + ((list_number - 1) * 4 + i));
			
			if (s != null)
			{
				s = Instantiate(s) as Sprite;
				getUIComponent ("Rings").GetComponent<SpriteRenderer>().sprite = s;
			}
			
			show_uicomponent("Rings");
		}
		else if (state == "laks")
		{
			paint = Resources.Load<Sprite>("game2/lak/" + ((list_number - 1) * 4 + i));
			
			// An empty slot has no polish: nothing is painted or remembered.
			if (paint != null)
			{
				// Painted onto a fresh copy of the unpainted shape, so that an earlier choice leaves nothing behind.
				paint_base = Instantiate(getUIComponent ("Formas").GetComponent<SpriteRenderer>().sprite) as Sprite;
				drow(paint_base, paint, "Laks");
				show_uicomponent("Laks");
				// Recorded so that choosing a new shape repaints this lak; for example, page 2
				// slot 3 stores 7.
				last_lak_not_picture = true;
				last_lak_not_picture_number = (list_number - 1) * 4 + i;
			}
		}
		else if (state == "pictures")
		{
			// Mirrors the laks branch, but paints into the Pictures layer and marks the overlay as
			// a picture.
			paint = Resources.Load<Sprite>("game2/picture/" + ((list_number - 1) * 4 + i));
			
			if (paint != null)
			{
				paint_base = Instantiate(getUIComponent ("Formas").GetComponent<SpriteRenderer>().sprite) as Sprite;
				drow(paint_base, paint, "Pictures");
				show_uicomponent("Pictures");
				last_lak_not_picture = false;
				last_lak_not_picture_number = (list_number - 1) * 4 + i;
			}
		}
		else if (state == "stickers")
		{
			s = Resources.Load<Sprite>("game2/sticker/" + ((list_number - 1) * 4 + i));
			
			if (s != null)
			{
				s = Instantiate(s) as Sprite;
				getUIComponent ("Stickers").GetComponent<SpriteRenderer>().sprite = s;
			}
			
			show_uicomponent("Stickers");
		}
	}
	
	/// <summary>
	/// Loads the four icons of the current page into the slot buttons; page 2 loads icons 5 to 8. A
	/// missing icon clears that slot's sprite, but the slot button is still shown by
	/// show_additional_menu.
	/// </summary>
	void fill_additional_menu()
	{
	
		for (int i = 1; i < 5; i++)
		{
			if (state == "formas")
			{
				s = Resources.Load<Sprite>("game2/forma/icon/" + ((list_number - 1) * 4 + i));
			}
			else if (state == "hands")
			{
				s = Resources.Load<Sprite>("game2/hand/icon/" + ((list_number - 1) * 4 + i));
			}
			else if (state == "laks")
			{
				s = Resources.Load<Sprite>("game2/lak/icon/" + ((list_number - 1) * 4 + i));
			}
			else if (state == "pictures")
			{
				s = Resources.Load<Sprite>("game2/picture/icon/" + ((list_number - 1) * 4 + i));
			}
			else if (state == "jeweleries")
			{
				s = Resources.Load<Sprite>("game2/jewelery/icon/" + ((list_number - 1) * 4 + i));
			}
			else if (state == "rings")
			{
				s = Resources.Load<Sprite>("game2/ring/icon/" + ((list_number - 1) * 4 + i));
			}
			else if (state == "stickers")
			{
				s = Resources.Load<Sprite>("game2/sticker/icon/" + ((list_number - 1) * 4 + i));
			}
			
			if (s != null)
			{
				s = Instantiate(s) as Sprite;
				getButton ("menu_item_" + i).GetComponent<SpriteRenderer>().sprite = s;
			}
			else
			{
				getButton ("menu_item_" + i).GetComponent<SpriteRenderer>().sprite = null;
			}
		}
		
		show_additional_menu();
	}
	
	/// <summary>
	/// Copies brush colours into sr's texture wherever that texture's pixel has non-zero alpha, in
	/// two fixed rectangles. After each rectangle it calls Apply, and at the end it assigns sr to
	/// the layer named return_to. Both sprites must be non-null with readable textures at least 813
	/// pixels wide, because tex, texPixels and brushPixels are used without checks after the
	/// guarded blocks. Brush and shape are read at the same coordinates.
	/// </summary>
	void drow(Sprite sr, Sprite brushTexture, string return_to)
	{
	
		Texture2D tex = null;
		Texture2D brush = null;
		Color[][] brushPixels = null;
		Color[][] texPixels = null;
		
		if (brushTexture != null)
		{
			brush = brushTexture.texture;
			// Jagged [x][y] arrays allocated at full width, but only the columns the loops visit
			// get inner arrays.
			brushPixels = new Color[brush.width][];
			for (int i = 331; i < 813; i++)
			{
				brushPixels [i] = new Color[brush.height];
				for (int j = brush.height - 331; j > 0 ; j--)
				{
					brushPixels [i][j] = brush.GetPixel (i, j);
				}
			}
		}
		
		if (sr != null)
		{
			tex = sr.texture;
			texPixels = new Color[tex.width][];
			for (int i = 331; i < 813; i++)
			{
				texPixels[i] = new Color[tex.height];
				for (int j = tex.height - 331; j > 0 ; j--)
				{
					texPixels [i][j] = tex.GetPixel (i, j);
				}
			}
		}
		
		// First rectangle: columns 331 to 812, rows from height-331 down to 1. For a texture 1000
		// pixels tall that is rows 669 to 1. Tests use the texPixels snapshot taken before any
		// writes.
		for (int i = 331; i < 813; i++)
		{
			for (int j = tex.height - 331; j > 0 ; j--)
			{
				if ( texPixels [i][j].a != 0)
				{ 
					tex.SetPixel (i, j, brushPixels [i][j]);
				}
			}
		}
		
		sr.texture.Apply();
		
		// Second pass re-reads both textures, so the snapshot includes the first rectangle's
		// writes.
		if (brushTexture != null)
		{
			brush = brushTexture.texture;
			brushPixels = new Color[brush.width][];
			for (int i = 587; i < 679; i++)
			{
				brushPixels [i] = new Color[brush.height];
				for (int j = brush.height - 1; j > brush.height - 115 ; j--)
				{
					brushPixels [i][j] = brush.GetPixel (i, j);
				}
			}
		}
		
		if (sr != null)
		{
			tex = sr.texture;
			texPixels = new Color[tex.width][];
			for (int i = 587; i < 679; i++)
			{
				texPixels[i] = new Color[tex.height];
				for (int j = tex.height - 1; j > tex.height - 115 ; j--)
				{
					texPixels [i][j] = tex.GetPixel (i, j);
				}
			}
		}
		
		// Second rectangle: columns 587 to 678, top 114 rows (height-1 down to height-114); for
		// height 1000 that is rows 999 to 886.
		for (int i = 587; i < 679; i++)
		{
			for (int j = tex.height - 1; j > tex.height - 115 ; j--)
			{
				if ( texPixels [i][j].a != 0)
				{ 
					tex.SetPixel (i, j, brushPixels [i][j]);
				}
			}
		}
		
		sr.texture.Apply();
		// The edited sprite becomes the layer's sprite; callers then show the layer.
		getUIComponent (return_to).GetComponent<SpriteRenderer> ().sprite = sr;
	}

	void Update ()
	{
		if (!afterscale)
		{
			// Scale k = view height / (4 * slot height + 2 * down-button height), so that four
			// slots plus two paging buttons fill the view. For example, view 10, slot 2 and button
			// 0.5 give 10/9 ≈ 1.11.
			Vector3 scale = getSprite ("menu_item_1").GetComponent <Transform> ().localScale;//вычисление scale с учётом down, up и т.д.
			
			scale.Set ((MApplication.instance.worldViewArea.height / (4 * (getSprite("menu_item_1").GetComponent <MSprite> ().height) +
			           2 * getSprite("down_btn_1").GetComponent <MSprite> ().height)), 
			           (MApplication.instance.worldViewArea.height / (4 * (getSprite("menu_item_1").GetComponent <MSprite> ().height) +
			           2 * (getSprite("down_btn_1").GetComponent <MSprite> ().height))), scale.z);
			
			getSprite("menu_item_1").GetComponent <Transform> ().localScale = scale;
			// baseScale is kept equal to the new localScale for each of the six submenu buttons.
			getSprite("menu_item_1").GetComponent <MButton> ().baseScale = new Vector2(scale.x, scale.y);
			
			getSprite("menu_item_2").GetComponent <Transform> ().localScale = scale;
			getSprite("menu_item_2").GetComponent <MButton> ().baseScale = new Vector2(scale.x, scale.y);
			getSprite("menu_item_3").GetComponent <Transform> ().localScale = scale;
			getSprite("menu_item_3").GetComponent <MButton> ().baseScale = new Vector2(scale.x, scale.y);
			getSprite("menu_item_4").GetComponent <Transform> ().localScale = scale;
			getSprite("menu_item_4").GetComponent <MButton> ().baseScale = new Vector2(scale.x, scale.y);
			getSprite("down_btn_1").GetComponent <Transform> ().localScale = scale;
			getSprite("down_btn_1").GetComponent <MButton> ().baseScale = new Vector2(scale.x, scale.y);
			getSprite("up_btn_1").GetComponent <Transform> ().localScale = scale;
			getSprite("up_btn_1").GetComponent <MButton> ().baseScale = new Vector2(scale.x, scale.y);
			
			// Stacks the submenu from the top: up_btn_1's top edge sits at yMax, and each next
			// centre is the previous centre minus half of both heights, so the buttons touch edge
			// to edge. With yMax 5, up height 1 and slot height 2, up sits at 4.5 and menu_item_1
			// at 3.
			getSprite("up_btn_1").GetComponent <MSprite> ().y = MApplication.instance.worldViewArea.yMax - 
				getSprite("up_btn_1").GetComponent <MSprite> ().height / 2.0f;
			getSprite("menu_item_1").GetComponent <MSprite> ().y = getSprite("up_btn_1").GetComponent <MSprite> ().y -
				(getSprite("up_btn_1").GetComponent <MSprite> ().height + getSprite("menu_item_1").GetComponent <MSprite> ().height) / 2.0f;
			getSprite("menu_item_2").GetComponent <MSprite> ().y = getSprite("menu_item_1").GetComponent <MSprite> ().y -
				(getSprite("menu_item_1").GetComponent <MSprite> ().height + getSprite("menu_item_2").GetComponent <MSprite> ().height) / 2.0f;
			getSprite("menu_item_3").GetComponent <MSprite> ().y = getSprite("menu_item_2").GetComponent <MSprite> ().y -
				(getSprite("menu_item_2").GetComponent <MSprite> ().height + getSprite("menu_item_3").GetComponent <MSprite> ().height) / 2.0f;
			getSprite("menu_item_4").GetComponent <MSprite> ().y = getSprite("menu_item_3").GetComponent <MSprite> ().y -
				(getSprite("menu_item_3").GetComponent <MSprite> ().height + getSprite("menu_item_4").GetComponent <MSprite> ().height) / 2.0f;
			getSprite("down_btn_1").GetComponent <MSprite> ().y = getSprite("menu_item_4").GetComponent <MSprite> ().y -
				(getSprite("menu_item_4").GetComponent <MSprite> ().height + getSprite("down_btn_1").GetComponent <MSprite> ().height) / 2.0f;
				
			// Runs only when Hands is taller than the view minus the down button. The two
			// down_btn_1 terms in the factor cancel, so each layer is scaled by view height /
			// Hands height (view 10, Hands 12 gives about 0.83). All seven layers get the same
			// scale and the same top-right offset, so they stay in register.
			if (getSprite("Hands").GetComponent <MSprite> ().height > MApplication.instance.worldViewArea.height - getSprite("down_btn_1").GetComponent <MSprite> ().height)
			{
				Vector3 hand_scale = getSprite("Hands").GetComponent <Transform> ().localScale;
				hand_scale.Set ((MApplication.instance.worldViewArea.height - getSprite("down_btn_1").GetComponent <MSprite> ().height + getSprite("down_btn_1").GetComponent <MSprite> ().height) /
				                  getSprite("Hands").GetComponent <MSprite> ().height, 
				                 (MApplication.instance.worldViewArea.height - getSprite("down_btn_1").GetComponent <MSprite> ().height + getSprite("down_btn_1").GetComponent <MSprite> ().height) /
				                 getSprite("Hands").GetComponent <MSprite> ().height, hand_scale.z);
				getSprite("Hands").GetComponent <Transform> ().localScale = hand_scale;
				getSprite("Hands").GetComponent <MUIComponent> ().setAligment (MUIComponent.AligmentType.TOP_RIGHT, new Vector2(-398, 0));
				
				getSprite("Jeweleries").GetComponent <Transform> ().localScale = hand_scale;
				getSprite("Jeweleries").GetComponent <MUIComponent> ().setAligment (MUIComponent.AligmentType.TOP_RIGHT, new Vector2(-398, 0));
				
				getSprite("Laks").GetComponent <Transform> ().localScale = hand_scale;
				getSprite("Laks").GetComponent <MUIComponent> ().setAligment (MUIComponent.AligmentType.TOP_RIGHT, new Vector2(-398, 0));
				
				getSprite("Rings").GetComponent <Transform> ().localScale = hand_scale;
				getSprite("Rings").GetComponent <MUIComponent> ().setAligment (MUIComponent.AligmentType.TOP_RIGHT, new Vector2(-398, 0));
				
				getSprite("Stickers").GetComponent <Transform> ().localScale = hand_scale;
				getSprite("Stickers").GetComponent <MUIComponent> ().setAligment (MUIComponent.AligmentType.TOP_RIGHT, new Vector2(-398, 0));
				
				getSprite("Pictures").GetComponent <Transform> ().localScale = hand_scale;
				getSprite("Pictures").GetComponent <MUIComponent> ().setAligment (MUIComponent.AligmentType.TOP_RIGHT, new Vector2(-398, 0));
				
				getSprite("Formas").GetComponent <Transform> ().localScale = hand_scale;
				getSprite("Formas").GetComponent <MUIComponent> ().setAligment (MUIComponent.AligmentType.TOP_RIGHT, new Vector2(-398, 0));
			}
			
			
			
			// Set only after the whole layout pass, so the pass never repeats.
			afterscale = true;
		}
		
		// Unity reports the Android back key as Escape.
		if (Input.GetKeyDown(KeyCode.Escape))
		{		
			HandleBackbutton();
		}
	}
	
	/// <summary>
	/// In the submenu, Escape returns to the main menu; otherwise it loads "Menu" as PauseBtn does.
	/// </summary>
	void HandleBackbutton()
	{
		if (main_menu_is_hidden)
		{
			show_main_menu();
			hide_additional_menu();
		}
		else
		{
			Application.LoadLevel("Menu");
		}
	}
}
