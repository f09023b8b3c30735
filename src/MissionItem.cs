/*
 * The floating widget for a mission. It shows a status ring whose fill and colour come from the
 * mission's state and tick counts, sets a localized tooltip from the mission's description key,
 * and plays a looping scale pulse while the mission is in danger. OnValueChanged, overridden from
 * ObjectItem, refreshes the ring and the pulse.
 */
using Holoville.HOTween;
using UnityEngine;
using DalneRia.UI;

public class MissionItem : ObjectItem {
	public Color decrease;
	public Color increase;
	public LocalizationSheets.Sheet sheet;

	private ShowTooltipText _tooltip;
	private UISprite _status;
	private Mission _mission;
	private Tweener _pulseTweener;
	private TweenParms _pulseParms;
	/// <summary>
	/// The pulse grows the widget to 1.1 times unit scale over 0.8 seconds and yoyos back, looping
	/// without end (-1 loops).
	/// </summary>
	private float _pulseScale = 1.1f;
	private float _pulseDuration = 0.8f;

	protected override void Awake() {
		base.Awake();
		FindComponents();
		InitPulseTween();
	}

	private void FindComponents() {
		_status = transform.FindComponent<UISprite>("Status");
		_tooltip = transform.GetComponent<ShowTooltipText>();
	}

	private void InitPulseTween() {
		_pulseParms = new TweenParms();
		_pulseParms.Prop("localScale", Vector3.one * _pulseScale);
		_pulseParms.Ease(EaseType.EaseInElastic);
		_pulseParms.Loops(-1, LoopType.Yoyo);
		_pulseTweener = HOTween.To(transform, _pulseDuration, _pulseParms);
	}

	public override void SetItem(AObject aObject) {
		// Expects a Mission; for any other type the cast gives null.
		_mission = aObject as Mission;
		SetTooltip(_mission.DescriptionKey);
		UpdateStatus();
		base.SetItem(aObject, aObject.MyDistrict);
	}

	protected override void OnValueChanged() {
		UpdateStatus();
	}

	private void SetTooltip(string desc) {
		if (_tooltip == null) {
			return;
		}
		_tooltip.key = desc;
		_tooltip.sheet = sheet;
	}

	private void UpdateStatus() {
		if (_status != null) {
			_status.fillAmount = GetAmountByState(_mission.MyState);
			_status.color = GetColorByState(_mission.MyState);
		}

		// The one tweener is played or paused, not recreated, so repeated updates do not stack
		// pulses.
		if (_mission.InDanger) {
			HOTween.Play(_pulseTweener);
		}
		else {
			HOTween.Pause(_pulseTweener);
		}
	}

	/// <summary>
	/// In the Decrease state the ring empties as ticks run out; otherwise it fills with completed
	/// ticks, e.g. 30 of 120 ticks gives 0.25.
	/// </summary>
	private float GetAmountByState(Mission.State state) {
		return (state == Mission.State.Decrease) ? (float)_mission.RemainingTicks / (float)_mission.MaxTicks : (float)_mission.CompletedTicks / (float)_mission.MaxTicks;
	}

	private Color GetColorByState(Mission.State state) {
		return (state == Mission.State.Decrease) ? decrease : increase;
	}
}
