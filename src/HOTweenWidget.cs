/*
 * Configures a single NGUI widget animation from the Inspector and hands it to HOTween. tweenType
 * selects what is animated. Color tweens the widget's color from colorFieldFrom, set in Awake, to
 * colorFieldTo. Dimensions animates width and height from vector2Field to their current values.
 * Position moves the transform from its local position offset by vector3Field back to where it is
 * placed. Callers read WidgetTweener to build the tween and may call PlaySound alongside it.
 */
using UnityEngine;
using Holoville.HOTween;

[RequireComponent(typeof(UIWidget))]
public class HOTweenWidget : MonoBehaviour
{
    public enum TweenType
    {
        Position,
        Dimensions,
        Color
    }

    public bool playSound = false;
    public MusicManager.Sound sound;
    public float duration = 1f;
    public EaseType easeType;
    public TweenType tweenType;
    public Vector2 vector2Field;
    public Vector3 vector3Field;
    public Color colorFieldFrom = new Color();
    public Color colorFieldTo = Color.white;
    
    /// <summary>
    /// Looks the widget up on each access; RequireComponent ensures one is present.
    /// </summary>
    private UIWidget widget { get { return GetComponent<UIWidget>(); } }

    /// <summary>
    /// Builds new parameters on each read; the Position target is computed from localPosition at
    /// that moment.
    /// </summary>
    public TweenParms TweenParameters
    {
        get
        {
            switch (tweenType)
            {
                case TweenType.Color:
                    return new TweenParms().Prop("color", colorFieldTo).Ease(easeType);
                case TweenType.Dimensions:
                    return new TweenParms().Prop("width", vector2Field.x).Prop("height", vector2Field.y).Ease(easeType);
                default:
                    return new TweenParms().Prop("localPosition", transform.localPosition + vector3Field).Ease(easeType);
            }
        }
    }

    /// <summary>
    /// Each read calls HOTween again and so creates a new tweener.
    /// </summary>
    public Tweener WidgetTweener
    {
        get
        {
            switch (tweenType)
            {
                case TweenType.Color:
                    return HOTween.To(widget, duration, TweenParameters);
                case TweenType.Dimensions:
                    return HOTween.From(widget, duration, TweenParameters);
                default:
                    return HOTween.From(transform, duration, TweenParameters);
            }
        }
    }

    private void Awake()
    {
        // Only Color needs a start value applied; the other types take their starting point from
        // the From tween itself.
        switch (tweenType)
        {
            case TweenType.Color:
                widget.color = colorFieldFrom;
                break;
            case TweenType.Dimensions:
                break;
            default:
                break;
        }
    }

    public void PlaySound()
    {
        if (!playSound)
            return;
        MusicManager.Instance.PlayUISound(sound);
    }

    void OnDrawGizmos()
    {
        // Draw tween target position given in the parent's local space.
        Vector3 worldPosition = transform.parent != null ? transform.parent.TransformPoint(transform.localPosition + vector3Field) : transform.localPosition + vector3Field;
        // For Position tweens the sphere marks where HOTween.From starts the widget, and the line
        // joins it to the widget's current position.
        Gizmos.DrawWireSphere(worldPosition, 0.1f);

        Gizmos.DrawLine(worldPosition, transform.position);
    }
}
