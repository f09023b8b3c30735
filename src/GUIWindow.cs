/*
 * Base for a window that is shown and hidden by toggling its GameObject: it raises Shown after
 * activation and Hidden before deactivation, and subclasses override the empty lifecycle hooks.
 */
using System;
using UnityEngine;

public class GUIWindow : MonoBehaviour {
    public event Action<GUIWindow> Shown;
    public event Action<GUIWindow> Hidden;

    protected virtual void Awake () {}
    protected virtual void Start () {}

    protected virtual void OnDestroy () {}


    public virtual void Show () {
        gameObject.SetActive(true);
        OnShown();
    }
    public virtual void Hide () {
        OnHidden();
        gameObject.SetActive(false);
    }

    protected virtual void OnShown () {
        if (Shown != null)
            Shown(this);
    }
    protected virtual void OnHidden () {
        if (Hidden != null)
            Hidden(this);
    }
    
}
