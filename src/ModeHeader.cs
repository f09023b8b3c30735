/*
 * A menu header label that bobs endlessly in a yoyo tween and puts a ModeButton on a world object,
 * giving it the target menu state and highlight colour. _label is fetched before base.Awake
 * subscribes to state changes. On each change the base shows or hides the header. This override
 * also enables the world button and its collider only while the menu is in activeState.
 */
using UnityEngine;
using Holoville.HOTween;

public class ModeHeader : MenuStateButton
{
 	public MenuManager.State menuState;
	
	public Color highlightColor;
	public GameObject worldObject;
	
	public Vector3 tweenPosition;
	public float tweenDuration;
	public EaseType  easeType;
	
	protected UILabel _label;
	ModeButton _button;
	
	protected override void Awake()
	{
		_label = GetComponent<UILabel>();
		
		base.Awake();
		
		SetButton();
		SetTween();
	}
	
	void SetTween()
	{
		// The offset is relative to the position at Awake; Loops(-1) repeats forever, moving there
		// and back.
		Vector3 newPosition = transform.localPosition + tweenPosition;
		TweenParms tweenSettings = new TweenParms ().Prop("localPosition", newPosition)
									.Loops(-1, LoopType.Yoyo)
									.Ease(easeType);		
		
		HOTween.To (transform, tweenDuration, tweenSettings);
	}
	
	void SetButton()
	{
		_button = worldObject.GetComponent<ModeButton>() ??
				worldObject.AddComponent<ModeButton>();
		
		_button.MenuState = menuState;
		_button.HighlightColor = highlightColor;
	}
	
	protected override void OnStateChanged(MenuManager.State state)
	{
		base.OnStateChanged(state);
		
		_button.enabled = state == activeState;
		_button.collider.enabled = state == activeState;
	}
}
