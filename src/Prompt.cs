/*
 * Base behaviour for a modal message panel that fades in, waits for OK or Escape, or closes itself
 * after a countdown, and then reports the outcome. SetPrompt must run before Display. Display
 * fades the UIPanel alpha from 0 to 1 with a tween that ignores time scale and starts the
 * countdown when the wait time is positive. Closing calls the stored delegate with true for OK and
 * false for Escape or timeout, then raises the static PromptClosed event. PromptHolder handles
 * that event by calling Destroy, which fades the panel out and destroys the object. _closed keeps
 * a prompt from closing twice.
 */
using System;
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

public class Prompt : MonoBehaviour {
    private const float Duration = 0.5f;

    /// <summary>
    /// Static, so one flag covers every prompt; PromptHolder sets it in ShowNext and clears it in
    /// ClosePrompt.
    /// </summary>
    public static bool PromptOpen = false;

    public static event Action<Prompt> PromptClosed;

    protected PromptHolder.ClosedDelegate _closedDelegate;
    protected string _text;
    protected float _waitTime;
    protected bool _closed;

    public UILabel headlineLabel;
    public UILabel textLabel;
    public UIButton buttonOk;

    private UIPanel _panel;
    private TweenParms _showParms;
    private TweenParms _hideParms;

    protected virtual void Awake() {
        _panel = GetComponent<UIPanel>();

        _showParms = new TweenParms()
                    .Prop("alpha", 1f)
                    .UpdateType(UpdateType.TimeScaleIndependentUpdate)
                    .OnComplete(OnShowComplete)
                    .Ease(EaseType.EaseInCirc);

        _hideParms = new TweenParms()
                    .Prop("alpha", 0f)
                    .UpdateType(UpdateType.TimeScaleIndependentUpdate)
                    .OnComplete(OnHideComplete)
                    .Ease(EaseType.EaseOutCirc);

        EventDelegate.Add(buttonOk.onClick, OnOkClick);
    }

    protected virtual void OnDestroy() {
        EventDelegate.Remove(buttonOk.onClick, OnOkClick);
    }

    protected virtual void Update() {
        // Inactive prompts get no Update and a closed one is only fading out, so Escape closes
        // only the displayed one.
        if (!_closed && Input.GetKeyDown(KeyCode.Escape)) {
            if (_closedDelegate != null) {
                _closedDelegate(false);
            }
            RaiseClosedEvent();
        }
    }

    protected virtual void OnOkClick() {
        if (_closed) {
            return;
        }
        if (_closedDelegate != null) {
            _closedDelegate(true);
        }
        
        RaiseClosedEvent();
    }

    protected void RaiseClosedEvent() {
        _closed = true;

        if (PromptClosed != null) {
            PromptClosed(this);
        }
    }

    public virtual void SetPrompt(string headline, string text, PromptHolder.ClosedDelegate closedDelegate, float waitTime) {
        _text = text;
        headlineLabel.text = headline;
        textLabel.text = _text;
        _waitTime = waitTime;
        _closedDelegate = closedDelegate;
    }

    public void Display() {
        _panel.alpha = 0;
        gameObject.SetActive(true);
        HOTween.To(_panel, Duration, _showParms);

        // A wait time of zero or less, such as the -1 that PromptHolder passes for plain prompts,
        // means no countdown, so the prompt stays until OK or Escape.
        if (_waitTime > 0) {
            _closed = false;
            StartCoroutine(CloseAfter());
        }
    }

    public void Hide() {
        gameObject.SetActive(false);
        StopCoroutine("CloseAfter");
    }

    public void Destroy() {
        HOTween.To(_panel, Duration, _hideParms);
    }

    private void OnShowComplete() {
        MusicManager.Instance.PlayUISound(MusicManager.Sound.Prompt);
    }

    private void OnHideComplete() {
        Destroy(gameObject);
    }

    /// <summary>
    /// Hook for subclasses, called once per countdown second with the seconds still left.
    /// </summary>
    protected virtual void ClosingActions(float timeLeft) {}

    private IEnumerator CloseAfter() {
        // Counts whole seconds: with _waitTime 3, ClosingActions gets 3, 2 and 1 one second apart,
        // and the prompt closes about three seconds after Display unless something closed it
        // earlier.
        while (!_closed && _waitTime > 0) {
            ClosingActions(_waitTime);
            _waitTime--;
            yield return new WaitForSeconds(1.0f);
            
        }

        if (!_closed) {
            if (_closedDelegate != null) {
                _closedDelegate(false);
            }

            RaiseClosedEvent();
        }
    }
}
