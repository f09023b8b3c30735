/*
 * Screen-space marker that follows the unit chosen through RegionController.UnitSelected. Two
 * endless HOTween tweens run on the Selected sprite regardless of time scale: a looping rotation
 * and a yoyo scale pulse. They play while a unit is selected and pause when the selection is
 * cleared with null, which also hides the sprite by zeroing its alpha. LateUpdate repositions the
 * marker every frame from the unit's world position.
 */
using UnityEngine;
using Holoville.HOTween;


public class UnitIndicator : MonoBehaviour 
{
	private Unit _unit;
	
	private UISprite _selectedSprite;
	
	private Tweener _rotateTweener;
	private Tweener _scaleTweener;
	
	private float _tweenDuration = 0.6F;
	private float _tweenAngle = 90F;
	private float _tweenScale = 1.2F;
	
	private void Awake() 
	{
		_selectedSprite = transform.FindComponent<UISprite>("Selected");
		
		InitSelectionTweens();
		
		RegionController.UnitSelected += OnUnitSelected;
		
		// _unit is still null here, so the sprite starts invisible.
		ShowSelected();
	}
	
	private void OnDestroy()
	{
		RegionController.UnitSelected -= OnUnitSelected;
	}
	
	private void InitSelectionTweens()
	{
		TweenParms rotationParms = new TweenParms();
		rotationParms.Prop("localRotation", Quaternion.Euler(0, 0, _tweenAngle));
		rotationParms.Loops(-1);
		rotationParms.Ease(EaseType.Linear);		
		rotationParms.UpdateType(UpdateType.TimeScaleIndependentUpdate);
		
		_rotateTweener = HOTween.To(_selectedSprite.transform, _tweenDuration, rotationParms);
		
		TweenParms scaleParms = new TweenParms();
		scaleParms.Prop("localScale", Vector3.one * _tweenScale);
		scaleParms.Loops(-1, LoopType.Yoyo);
		scaleParms.Ease(EaseType.Linear);		
		scaleParms.UpdateType(UpdateType.TimeScaleIndependentUpdate);
		
		_scaleTweener = HOTween.To(_selectedSprite.transform, _tweenDuration, scaleParms);
	}
	
	private void OnUnitSelected(Unit unit)
	{
		_unit = unit;
		ShowSelected();
		ToggleTweens();
	}
	
	private void ToggleTweens()
	{
		if(_unit != null)
		{
			_rotateTweener.Play();
			_scaleTweener.Play();
		}
		else
		{
			_rotateTweener.Pause();
			_scaleTweener.Pause();
		}
	}
	
	private void ShowSelected()
	{
		_selectedSprite.alpha = _unit != null ? 1 : 0;
	}
	
	private void LateUpdate()
	{
		if(_unit == null)
			return;
				
		// Calculate screen coordinates of 3D world position
		
		Vector3 screenPosition = Camera.main.WorldToViewportPoint(_unit.Position);
		
		// The scene camera's viewport point is mapped into the UI camera's world space, then z is
		// flattened to 0 so the marker sits on the UI plane.
		screenPosition = UICamera.mainCamera.ViewportToWorldPoint(screenPosition);
		
		screenPosition.z = 0;
		
		transform.position = screenPosition;
		
		screenPosition = transform.localPosition;
		
		transform.localPosition = screenPosition;
	}
}
