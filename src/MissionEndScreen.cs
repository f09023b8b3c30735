/*
 * Shows the results panel after MissionControl raises MissionEndPressed. It fills the headline,
 * summary and stat labels from the mission manager and the end info. It then builds a HOTween
 * sequence that fades the panel in, plays each widget's tween followed by its sound, and adds one
 * to three star tweens according to the rating. Before playing, it turns off camera orbiting and
 * activates the slide animation. While the sequence runs, a left click turns off the remaining
 * sounds and jumps the sequence to its end. The close button asks the manager to exit the mission.
 */
using UnityEngine;
using Holoville.HOTween;
using DalneRia.UI;

public class MissionEndScreen : MonoBehaviour
{
    private const string MissionEndScreenTitleSuccess = "MISSION_END_SCREEN_TITLE_SUCCESS";
    private const string MissionEndScreenTitleFailed = "MISSION_END_SCREEN_TITLE_FAIL";

    private const string MissionEndScreenSummarySuccess = "MISSION_END_SCREEN_SUMMARY_1";
    private const string MissionEndScreenSummaryFail = "MISSION_END_SCREEN_SUMMARY_3";
    private const string MissionEndScreenSummaryMissingParts = "MISSION_END_SCREEN_SUMMARY_4";

    private const string MissionEndScreenPerformance = "MISSION_END_SCREEN_PERFORMANCE_";

    public GameObject slideAnimation;

    public HOTweenWidget[] tweenWidgets;

    public HOTweenWidget star1;
    public HOTweenWidget star2;
    public HOTweenWidget star3;

    public UIButton closeButton;
    public LocalizedLabel headline;
    public LocalizedLabel summaryLabel;
    public LocalizedLabel actionsPerformed;
    public LocalizedLabel actionsRequired;
    public LocalizedLabel bonusActions;
    public LocalizedLabel unlockGained;
    public LocalizedLabel memberChange;
    public LocalizedLabel budgetChange;
    public LocalizedLabel performance;

    private bool _startedTween;
    private UIPanel _panel;
    private Sequence _endScreenSequence;
    private SimplifiedCameraOrbit _cameraOrbit;

    private void Awake()
    {
        if (_cameraOrbit == null)
        {
            _cameraOrbit = FindObjectOfType<SimplifiedCameraOrbit>();
        }

        _panel = GetComponent<UIPanel>();
        // The panel starts invisible; the first step of the sequence fades its alpha from 0 to 1
        // over 0.5 seconds.
        _panel.alpha = 0;

        RegisterEventHandlers();
    }

    private void OnDestroy()
    {
        UnregisterEventHandlers();
    }

    private void RegisterEventHandlers()
    {
        EventDelegate.Add(closeButton.onClick, OnCloseButtonClicked);
        // Static event, so it is removed in OnDestroy to stop a destroyed screen from being
        // called.
        MissionControl.MissionEndPressed += OnMissionEndPressed;
    }

    private void UnregisterEventHandlers()
    {
        EventDelegate.Remove(closeButton.onClick, OnCloseButtonClicked);
        MissionControl.MissionEndPressed -= OnMissionEndPressed;
    }

    private void OnMissionEndPressed(DalneRia.MissionActionManager.MissionEndInfo info)
    {
        EndMission(info);
    }

    private void AppendAll(System.Collections.Generic.IEnumerable<HOTweenWidget> widgets, DalneRia.Mission.Rating rating)
    {
        var parms = new SequenceParms();
        // A time-scale-independent sequence keeps animating even if Time.timeScale is 0.
        parms.UpdateType(UpdateType.TimeScaleIndependentUpdate);
        _endScreenSequence = new Sequence(parms);

        _endScreenSequence.Append(HOTween.To(_panel, 0.5f, new TweenParms().Prop("alpha", 1.0f)));

        // Null entries in the array are skipped. Each sound callback is appended after its
        // widget's tween, so it fires when that tween ends.
        foreach (HOTweenWidget hoTweenWidget in widgets)
        {
            if (hoTweenWidget != null)
            {
                _endScreenSequence.Append(hoTweenWidget.WidgetTweener);
                _endScreenSequence.AppendCallback(hoTweenWidget.PlaySound);
            }
        }

        // Star 1 appears for any rating above Fail, star 2 above one star, star 3 above two stars.
        if (rating > DalneRia.Mission.Rating.Fail)
        {
            _endScreenSequence.Append(star1.WidgetTweener);
            _endScreenSequence.AppendCallback(star1.PlaySound);
        }

        if (rating > DalneRia.Mission.Rating.OneStar)
        {
            _endScreenSequence.Append(star2.WidgetTweener);
            _endScreenSequence.AppendCallback(star2.PlaySound);
        }

        if (rating > DalneRia.Mission.Rating.TwoStar)
        {
            _endScreenSequence.Append(star3.WidgetTweener);
            _endScreenSequence.AppendCallback(star3.PlaySound);
        }

        // Rewind places the sequence at its start without playing it; EndMissionActions starts
        // playback.
        _endScreenSequence.Rewind();
    }

    private void EndMission(DalneRia.MissionActionManager.MissionEndInfo info)
    {
        // The headline shows success only when the mission is completed and all parts are
        // attached. The summary has three outcomes: completed with all parts gives SUMMARY_1,
        // completed with missing parts gives SUMMARY_4, and not completed gives SUMMARY_3.
        headline.Text = MonoSingleton<DalneRia.MissionActionManager>.Instance.IsCompleted && MonoSingleton<DalneRia.MissionActionManager>.Instance.AllPartsAttached ? MissionEndScreenTitleSuccess : MissionEndScreenTitleFailed;
        summaryLabel.Text = MonoSingleton<DalneRia.MissionActionManager>.Instance.IsCompleted ? (MonoSingleton<DalneRia.MissionActionManager>.Instance.AllPartsAttached ? MissionEndScreenSummarySuccess : MissionEndScreenSummaryMissingParts) : MissionEndScreenSummaryFail;
        // The label's current text is used as the format string, so it must contain a {0}
        // placeholder; after this call the placeholder has been replaced by the value.
        actionsPerformed.Label.text = string.Format(actionsPerformed.Label.text, MonoSingleton<DalneRia.MissionActionManager>.Instance.ActionsSpent);
        actionsRequired.Label.text = string.Format(actionsRequired.Label.text, MonoSingleton<DalneRia.MissionActionManager>.Instance.ParAmount);
        // Two arguments: {0} is the number of completed minor breakdowns and {1} is the total, for
        // example 2 and 3.
        bonusActions.Label.text = string.Format(bonusActions.Label.text, MonoSingleton<DalneRia.MissionActionManager>.Instance.CompletedMinorBreakdownAmount, MonoSingleton<DalneRia.MissionActionManager>.Instance.TotalMinorBreakdownAmount);
        unlockGained.Label.text = string.Format(unlockGained.Label.text, info.unlocks);

        DalneRia.Mission.Rating rating = MonoSingleton<DalneRia.MissionActionManager>.Instance.GetRating();

        // Member and budget changes are appended after a space rather than formatted into the
        // text.
        memberChange.Label.text = memberChange.Label.text + " " + info.members;
        budgetChange.Label.text = budgetChange.Label.text + " " + info.budget;
        unlockGained.Label.text = string.Format(unlockGained.Label.text, info.unlocks);
        // The unlock line is hidden when info.unlocks is null or empty.
        unlockGained.gameObject.SetActive(!string.IsNullOrEmpty(info.unlocks));
        // The key ends in the rating's integer value, so a rating whose value is 2 gives
        // "MISSION_END_SCREEN_PERFORMANCE_2".
        performance.Text = MissionEndScreenPerformance + (int)rating;

        AppendAll(tweenWidgets, rating);

        EndMissionActions();
    }

    private void Update()
    {
        // _endScreenSequence is built only when the mission ends, so until then this flag keeps
        // Update from touching it.
        if (!_startedTween)
        {
            return;
        }

        // The click is ignored once the sequence has finished.
        if (Input.GetKeyDown(KeyCode.Mouse0) && !_endScreenSequence.isComplete)
        {
            foreach (HOTweenWidget hoTweenWidget in tweenWidgets)
            {
                if (hoTweenWidget != null)
                {
                    hoTweenWidget.playSound = false;
                }
            }

            // All star sounds are switched off before the jump, even for stars the rating did not
            // add to the sequence.
            star1.playSound = false;
            star2.playSound = false;
            star3.playSound = false;
            _endScreenSequence.Complete();
        }
    }

    private void EndMissionActions()
    {
        // _cameraOrbit comes from FindObjectOfType in Awake; if the scene has no orbit component,
        // this line throws.
        _cameraOrbit.enabled = false;
        slideAnimation.SetActive(true);
        _startedTween = true;
        _endScreenSequence.Play();
    }

    private void OnCloseButtonClicked()
    {
        MonoSingleton<DalneRia.MissionActionManager>.Instance.ExitMission();
    }
}
