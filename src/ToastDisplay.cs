/*
 * Shows short text notifications one after another in a panel that fades in and out. CreateToast
 * builds a Toast and raises ToastCreated. The handler appends the toast to _toastQueue and raises
 * ToastNow with the head, and ShowToast ignores that call while _currentToast is set. A shown
 * toast fades its label, background and icon in over half a second and starts fading them out two
 * seconds later. When the icon's fade-out completes, Toasted removes the toast from the queue and
 * starts the next one.
 */
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class ToastDisplay : MonoBehaviour {
    public static event Action<Toast> ToastNow;
    public static event Action<Toast> ToastCreated;
    private List<Toast> _toastQueue = new List<Toast>();
    private Toast _currentToast;

    private Transform _toastTarget;
    private UILabel _toastLabel;
    private UISprite _toastBg;
    private UISprite _toastIcon;

    public Texture2D missionIcon;
    public Texture2D unitIcon;

    private Color _originalColor;
    private Color _fadeColor;
    
    private void Awake () {
        _toastTarget = transform.FindByName("toastTarget", true);
        _toastLabel = _toastTarget.FindByName("label", true).GetComponent<UILabel>();
        _toastBg = _toastTarget.FindByName("bg", true).GetComponent<UISprite>();
        _toastIcon = _toastTarget.FindByName("icon", true).GetComponent<UISprite>();

        _originalColor = _toastLabel.color;
        // Same RGB as the label with alpha 0; the label, background and icon all start invisible
        // with this color.
        _fadeColor = new Color(_originalColor.r, _originalColor.g, _originalColor.b, 0);
        _toastLabel.color = _fadeColor;
        _toastBg.color = _fadeColor;
        _toastIcon.color = _fadeColor;

        ToastCreated += HandleToastCreated;
        ToastNow += ShowToast;
    }

    private void OnDestroy() {
        ToastCreated -= HandleToastCreated;
        ToastNow -= ShowToast;
    }

    public static void CreateToast(string text, float time, Toast.ToastType type = Toast.ToastType.None) {
        var toast = new Toast(text, time, type);
        if (ToastCreated != null) {
            ToastCreated(toast);
        }
    }

    private void HandleToastCreated(Toast toast) {
        _toastQueue.Add(toast);
        // Always offers the head rather than the new toast; if one is already showing, ShowToast
        // returns and the new toast waits for Toasted.
        if (ToastNow!= null && _toastQueue.Count > 0) {
            ToastNow(_toastQueue[0]);
        }
    }

    private void ShowToast(Toast toast){
        // Only one toast is on screen at a time, and later ones wait in the queue.
        if (_currentToast != null) { return;}
        _currentToast = toast;
        _toastLabel.text = toast.Message;

        _toastIcon.gameObject.SetActive(true);

        switch (toast.Type) {
            case Toast.ToastType.Unit:
                // The sprite is chosen by the texture asset's name, so the sprite atlas must hold
                // a sprite with that name.
                _toastIcon.spriteName = unitIcon.name;
                break;
            case Toast.ToastType.Mission:
                _toastIcon.spriteName = missionIcon.name;
                break;
            default:
                // For type None the icon object is hidden, but its tweens are still started below,
                // and Toasted hangs off the icon's fade-out.
                _toastIcon.gameObject.SetActive(false);
                break;
        }

        var labelFadeIn = new TweenParms();
        labelFadeIn.Prop("color", _originalColor);
        labelFadeIn.Ease(EaseType.EaseOutSine);
        labelFadeIn.Delay(0);
        HOTween.To(_toastLabel, 0.5f, labelFadeIn);

        var labelFadeOut = new TweenParms();
        labelFadeOut.Prop("color", _fadeColor);
        labelFadeOut.Ease(EaseType.EaseOutSine);
        // Fade-in lasts 0.5 s and fade-out begins 2 s from now, so the toast is fully visible for
        // 1.5 s and gone about 2.5 s after it appears.
        labelFadeOut.Delay(2.0f);
        HOTween.To(_toastLabel, 0.5f, labelFadeOut);

        var bgFadeIn = new TweenParms();
        bgFadeIn.Prop("color", _originalColor);
        bgFadeIn.Ease(EaseType.EaseOutSine);
        bgFadeIn.Delay(0);
        HOTween.To(_toastBg, 0.5f, bgFadeIn);

        var bgFadeOut = new TweenParms();
        bgFadeOut.Prop("color", _fadeColor);
        bgFadeOut.Ease(EaseType.EaseOutSine);
        bgFadeOut.Delay(2.0f);
        HOTween.To(_toastBg, 0.5f, bgFadeOut);

        var iconFadeIn = new TweenParms();
        iconFadeIn.Prop("color", _originalColor);
        iconFadeIn.Ease(EaseType.EaseOutSine);
        iconFadeIn.Delay(0);
        HOTween.To(_toastIcon, 0.5f, iconFadeIn);

        var iconFadeOut = new TweenParms();
        iconFadeOut.Prop("color", _fadeColor);
        iconFadeOut.Ease(EaseType.EaseOutSine);
        iconFadeOut.Delay(2.0f);
        // Only the icon's fade-out calls back, so Toasted runs once per toast.
        iconFadeOut.OnComplete(Toasted);
        HOTween.To(_toastIcon, 0.5f, iconFadeOut);
                
    }

    public void Toasted() {
        // Removes the shown toast, which ShowToast took from the head, then clears _currentToast
        // so that ShowToast accepts the next one.
        _toastQueue.Remove(_currentToast);
        _toastLabel.text = string.Empty;
        _currentToast = null;
        if (ToastNow != null && _toastQueue.Count > 0) {
            ToastNow(_toastQueue[0]);
        }
    }
}
