using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scene: it gathers its named UI parts and sounds, and starts through InitGui.
/// </summary>
public class MScene : MonoBehaviour {
	List<MUIComponent> components;
	List<MSound> sounds;
	
	void Start ()
	{
		InitGui();
	}
	
	protected virtual void InitGui()
	{
		components = new List<MUIComponent>(FindObjectsOfType<MUIComponent>());
		sounds = new List<MSound>(FindObjectsOfType<MSound>());
	}
	
	public MUIComponent getUIComponent(string name)
	{
		return components.Find(component => component.name == name);
	}
	
	public MSprite getSprite(string name)
	{
		return getUIComponent(name) as MSprite;
	}
	
	public MButton getButton(string name)
	{
		return getUIComponent(name) as MButton;
	}
	
	public MSound getSound(string name)
	{
		return sounds.Find(sound => sound.name == name);
	}
	
	/// <summary>
	/// Puts the UI parts on draw layers in the order the scene holds them, so each draws over the ones before it.
	/// </summary>
	protected void distribToLayer()
	{
		for (int i = 0; i < components.Count; i++)
			components[i].renderer.sortingOrder = i;
	}
}
