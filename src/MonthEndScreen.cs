/*
 * Builds and plays the month-end summary. On MonthEnded it appends each statistic to its label's
 * text, picks localized unlock and opened-region lines, and maps the region rating to 0–3 stars.
 * It then assembles a HOTween sequence: a panel fade-in, each widget's tween followed by its
 * sound, then one star per rating point. The sequence runs on unscaled time, and a left click
 * while it plays jumps it to the end. The close button switches the game to the Menu state.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using DalneRia.UI;

public class MonthEndScreen : MonoBehaviour {
	private const string EndPerformanceStringKey = "MISSION_END_SCREEN_PERFORMANCE_";
	private const string OpenedKey = "MONTH_END_SCREEN_OPENED";
	private const string NoOpenedKey = "MONTH_END_SCREEN_NO_OPENED";
	private const string UnlocksKey = "NEW_MISSIONS";
	private const string NoUnlocksKey = "MONTH_END_SCREEN_NO_UNLOCKS";

	public GameObject slideAnimation;
	public HOTweenWidget[] tweenWidgets;
	public HOTweenWidget star1;
	public HOTweenWidget star2;
	public HOTweenWidget star3;
	public UIButton closeButton;
	public LocalizedLabel monthLabel;
	public LocalizedLabel regionLabel;
	public LocalizedLabel missionsGoodLabel;
	public LocalizedLabel missionsOkLabel;
	public LocalizedLabel missionsLateLabel;
	public LocalizedLabel missionsFailLabel;
	public LocalizedLabel membersLabel;
	public LocalizedLabel budgetLabel;
	public LocalizedLabel unlockLabel;
	public LocalizedLabel openedLabel;
	public LocalizedLabel performance;

	private bool _startedTween = false;
	private UIPanel _panel;
	private Sequence _endScreenSequence;

	#region Unity Methods
	//---------------------------------------------------------------------------------------------------
	private void Awake() {
		_panel = GetComponent<UIPanel>();
		// The panel starts invisible; the first tween of the sequence fades alpha to 1 over half a
		// second.
		_panel.alpha = 0;
		RegisterEventHandlers();
	}

	private void OnDestroy() {
		UnregisterEventHandlers();
	}
	//---------------------------------------------------------------------------------------------------
	#endregion

	#region Subscription Methods
	//---------------------------------------------------------------------------------------------------
	private void RegisterEventHandlers() {
		EventDelegate.Add(closeButton.onClick, OnCloseButtonClicked);
		RegionController.MonthEnded += OnMonthEnded;
	}

	private void UnregisterEventHandlers() {
		EventDelegate.Remove(closeButton.onClick, OnCloseButtonClicked);
		RegionController.MonthEnded -= OnMonthEnded;
	}

	private void AppendAll(System.Collections.Generic.IEnumerable<HOTweenWidget> widgets, int rating) {
		var parms = new SequenceParms().UpdateType(UpdateType.TimeScaleIndependentUpdate);
		_endScreenSequence = new Sequence(parms);

		//Fade in the background
		_endScreenSequence.Append(HOTween.To(_panel, 0.5f, new TweenParms().Prop("alpha", 1.0f)));

		// Null entries in the widget array are skipped, so gaps in the list do not break the
		// sequence.
		foreach (HOTweenWidget widget in widgets) {
			if (widget != null) {
				_endScreenSequence.Append(widget.WidgetTweener);
				_endScreenSequence.AppendCallback(widget.PlaySound);
			}
		}

		//Show rating if any
		if (rating > 0) {
			_endScreenSequence.Append(star1.WidgetTweener);
			_endScreenSequence.AppendCallback(star1.PlaySound);
		}
		if (rating > 1) {
			_endScreenSequence.Append(star2.WidgetTweener);
			_endScreenSequence.AppendCallback(star2.PlaySound);
		}
		if (rating > 2) {
			_endScreenSequence.Append(star3.WidgetTweener);
			_endScreenSequence.AppendCallback(star3.PlaySound);
		}

		// Rewind puts the sequence at its start without playing it; EndMonthActions plays it.
		_endScreenSequence.Rewind();
	}
	//---------------------------------------------------------------------------------------------------
	#endregion

	#region Methods
	//---------------------------------------------------------------------------------------------------
	private void OnMonthEnded(RegionController.MonthEndInfo info) {
		// Each label keeps its current text as a prefix and gets the value after a space, so the
		// text grows on every MonthEnded this screen receives.
		monthLabel.Label.text = monthLabel.Label.text + " " + Timer.GetLocalizedMonth(LocalizationSheets.Sheet.General);
		regionLabel.Label.text = regionLabel.Label.text + " " + Region.Current.GetLocalizedName();

		missionsGoodLabel.Label.text = missionsGoodLabel.Label.text + " " + MonoSingleton<RegionController>.Instance.GetRatingAmount(Mission.Rating.Good);
		missionsOkLabel.Label.text = missionsOkLabel.Label.text + " " + MonoSingleton<RegionController>.Instance.GetRatingAmount(Mission.Rating.Ok);
		// The Late line shows the count of Mission.Rating.Bad.
		missionsLateLabel.Label.text = missionsLateLabel.Label.text + " " + MonoSingleton<RegionController>.Instance.GetRatingAmount(Mission.Rating.Bad);
		missionsFailLabel.Label.text = missionsFailLabel.Label.text + " " + MonoSingleton<RegionController>.Instance.GetRatingAmount(Mission.Rating.Fail);

		membersLabel.Label.text = membersLabel.Label.text + " " + info.members;
		budgetLabel.Label.text = budgetLabel.Label.text + " " + info.budget;

		var textsSheet = LocalizationSheets.Get(LocalizationSheets.Sheet.PopUpTexts);

		var unlocks = info.unlocks ? Language.Get(UnlocksKey, textsSheet) : Language.Get(NoUnlocksKey, textsSheet);
		// When a region was opened, its Name fills the localized OpenedKey text through
		// string.Format.
		var opened = (info.opened != null) ? string.Format(Language.Get(OpenedKey, textsSheet), info.opened.Name) : Language.Get(NoOpenedKey, textsSheet);

		unlockLabel.Label.text = unlocks;
		openedLabel.Label.text = opened;

		var rating = GetRating(MonoSingleton<RegionController>.Instance.Rating);
		// The key is the prefix plus the star count; for example, a rating of 2 gives
		// MISSION_END_SCREEN_PERFORMANCE_2.
		performance.Text = EndPerformanceStringKey + rating;

		AppendAll(tweenWidgets, rating);
		EndMonthActions();
	}

	/// <summary>
	/// Maps the continuous rating to stars: (0,1) gives 1, [1,2) gives 2, and 2 or more gives 3, so
	/// 1.5 gives 2. Zero, negatives and NaN fail every test and give 0.
	/// </summary>
	private int GetRating(float rating) {
		if (rating > 0 && rating < 1) return 1;
		if (rating >= 1 && rating < 2) return 2;
		if (rating >= 2) return 3;
		return 0; 
	}

	private void Update() {
		// Clicks count only after the sequence has started. A click completes a running sequence
		// and does nothing while it is paused.
		if (_startedTween) {
			if (Input.GetKeyDown(KeyCode.Mouse0)) {
				if (!_endScreenSequence.isPaused)
					_endScreenSequence.Complete();
			}
		}
	}
	//---------------------------------------------------------------------------------------------------
	private void EndMonthActions() {
		// The slide animation is switched on at the same moment the sequence starts.
		slideAnimation.SetActive(true);
		
		_startedTween = true;
		_endScreenSequence.Play();
	}

	private void OnCloseButtonClicked() {
		// Closing only sets GameState to Menu.
		GameManager.Instance.GameState = GameManager.State.Menu;
	}
	//---------------------------------------------------------------------------------------------------
	#endregion
}
