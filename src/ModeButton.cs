/*
 * A clickable world object that sets the menu to its MenuState on a left-mouse click (touch id
 * -1). It outlines itself in HighlightColor while hovered and adds a HighlightableObject if none
 * is attached.
 */
using UnityEngine;

public class ModeButton : MonoBehaviour
{
	public MenuManager.State MenuState { get; set; }
	
	public HighlightableObject HObject { get; private set; }
	public Color HighlightColor { get; set; }
	
	void Awake()
	{
		HObject = gameObject.GetComponent<HighlightableObject>() ?? 
		gameObject.AddComponent<HighlightableObject>();
	}
	
	void OnClick()
	{
		if(UICamera.currentTouchID == -1)
			MenuManager.MenuState = MenuState;
	}
	
	void OnHover(bool isHovered)
	{
		if(isHovered)
			HObject.ConstantOn(HighlightColor);
		else
			HObject.ConstantOff();
	}
}
