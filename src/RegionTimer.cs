/*
 * Drives the month timer display and the speed controls. On each ticker tick, and once at Start,
 * it redraws the days-left label, the bar fill and their colours from the fraction of month ticks
 * elapsed. Buttons and Space call Timer to pause, resume or change speed. Timer's pause and
 * time-scale events then recolour the buttons, and pausing also tweens the colour grading blend
 * and a Paused label on unscaled time. Space is ignored while an options, prompt, help, save or
 * load screen is open, or while the grading tween runs.
 */
using UnityEngine;
using Holoville.HOTween;

public class RegionTimer : MonoBehaviour {
	public UISprite bar;
	public UILabel time;
	public UILabel days;
	public UIButton pause;
	public UIButton play;
	public UIButton fast;
	public UIButton faster;
	private UISprite _pauseSprite;
	private UISprite _playSprite;
	private UISprite _fastSprite;
	private UISprite _fasterSprite;

	public Color activeColor;
	public Color textColorFrom;
	public Color textColorTo;
	public Color barColorFrom;
	public Color barColorTo;

	private UILabel _paused;
	private float _pauseTweenTime = 0.3f;
	private float _blendAmountOn = 0.3f;
	private float _alphaAmountOn = 0.5f;
	private float _blendAmountOff = 1.0f;
	private float _alphaAmountOff = 0.0f;
	/// <summary>
	/// Found once in Awake; the pause tweens drive its BlendAmount property.
	/// </summary>
	private Color3Grading _colorGrading;


	private void Awake() {
		_colorGrading = FindObjectOfType<Color3Grading>();
		_paused = transform.FindComponent<UILabel>("Paused");
		_pauseSprite = pause.GetComponent<UISprite>();
		_playSprite = play.GetComponent<UISprite>();
		_fastSprite = fast.GetComponent<UISprite>();
		_fasterSprite = faster.GetComponent<UISprite>();

		Ticker.OnTick += OnTickerTick;
		Timer.TimePaused += OnTimerPaused;
		Timer.TimeScaleChanged += OnTimeScaleChanged;
		EventDelegate.Add(pause.onClick, OnPauseClick);
		EventDelegate.Add(play.onClick, OnPlayClick);
		EventDelegate.Add(fast.onClick, OnFastClick);
		EventDelegate.Add(faster.onClick, OnFasterClick);
	}

	private void OnDestroy() {
		Ticker.OnTick -= OnTickerTick;
		Timer.TimePaused -= OnTimerPaused;
		Timer.TimeScaleChanged -= OnTimeScaleChanged;
		EventDelegate.Remove(pause.onClick, OnPauseClick);
		EventDelegate.Remove(play.onClick, OnPlayClick);
		EventDelegate.Remove(fast.onClick, OnFastClick);
		EventDelegate.Remove(faster.onClick, OnFasterClick);
	}

	private void Start() {
		UpdateTimeWidgets();
	}

	private void Update() {
		if (OptionsMenu.OptionsOpen || Prompt.PromptOpen || HelpScreen.IsOpen || HOTween.IsTweening(_colorGrading) || SaveGameSystem.GUI.SaveMenu.IsOpen || SaveGameSystem.GUI.LoadMenu.IsOpen)
			return;

		// Space toggles pause.
		if (Input.GetKeyDown(KeyCode.Space)) {
			if (!Timer.Paused) Timer.Pause();
			else {
				Timer.Resume();

				//If your timescale is at a stop, resume min instead.
				if (Timer.TimeScale == 0)
					Timer.Min();
			}
		}

	}

	private void OnTickerTick() {
		UpdateTimeWidgets();
	}

	private void UpdateTimeWidgets() {
		// Example: with 15 of 60 ticks elapsed, progress is 0.25, so a 30-day month shows
		// (int)(0.75*30) = 22. The bar is then 75% full, and the colours are a quarter of the way
		// to their end colours.
		float progress = (float)(Timer.MonthTicksElapsed) / Timer.MonthTicksTotal;
		time.text = (int)((1 - progress) * (Timer.MonthLength())) + "";
		time.color = Color.Lerp(textColorFrom, textColorTo, progress);
		days.color = Color.Lerp(textColorFrom, textColorTo, progress);
		bar.fillAmount = 1 - progress;
		bar.color = Color.Lerp(barColorFrom, barColorTo, progress);
	}

	private void OnTimerPaused(bool state) {
		PauseTweens(state);
		UpdateButtonColors();
	}

	private void PauseTweens(bool paused) {
		// Pausing blends grading to 0.3 and fades the Paused label to alpha 0.5; resuming returns
		// them to 1 and 0. Each tween takes 0.3 seconds on unscaled time, so it still runs while
		// time is stopped.
		if (paused) {
			HOTween.To(_colorGrading, _pauseTweenTime, new TweenParms().Prop("BlendAmount", _blendAmountOn).UpdateType(UpdateType.TimeScaleIndependentUpdate));
			HOTween.To(_paused, _pauseTweenTime, new TweenParms().Prop("alpha", _alphaAmountOn).UpdateType(UpdateType.TimeScaleIndependentUpdate));
		}
		else {
			HOTween.To(_colorGrading, _pauseTweenTime, new TweenParms().Prop("BlendAmount", _blendAmountOff).UpdateType(UpdateType.TimeScaleIndependentUpdate));
			HOTween.To(_paused, _pauseTweenTime, new TweenParms().Prop("alpha", _alphaAmountOff).UpdateType(UpdateType.TimeScaleIndependentUpdate));
		}
	}

	private void OnTimeScaleChanged(float timeScale) {
		UpdateButtonColors();
	}

	private void UpdateButtonColors() {
		_pauseSprite.color = (Timer.Paused) ? activeColor : Color.white;
		// Exactly one button is lit for any non-NaN scale: Pause while paused, otherwise Play up
		// to 1, Fast above 1 and below 4, and Faster at 4 or more. A scale of 2, for example,
		// lights Fast.
		_playSprite.color = (!Timer.Paused && Timer.TimeScale <= 1) ? activeColor : Color.white;
		_fastSprite.color = (!Timer.Paused && Timer.TimeScale > 1 && Timer.TimeScale < 4) ? activeColor : Color.white;
		_fasterSprite.color = (!Timer.Paused && Timer.TimeScale >= 4) ? activeColor : Color.white;
	}

	private void OnPauseClick() {
		if (!Timer.Paused)
			Timer.Pause();
	}

	private void OnPlayClick() {
		// Each speed button resumes first if time is paused, then sets the speed: Play calls Min,
		// Fast calls Double and Faster calls Max.
		if (Timer.Paused)
			Timer.Resume();

		Timer.Min();
	}

	private void OnFastClick() {
		if (Timer.Paused)
			Timer.Resume();

		Timer.Double();
	}

	private void OnFasterClick() {
		if (Timer.Paused)
			Timer.Resume();

		Timer.Max();
	}
}
