// Replacement for the NGUI plug-in: the drawn elements (UIRect, UIWidget, UILabel, UIBasicSprite,
// UISprite, UIPanel) and the root (UIRoot, UIAnchor). They keep their state and geometry and draw
// nothing; the view sets the serialized fields NGUI itself serializes (mText, mSpriteName, mColor,
// mWidth, mHeight, ...).
using UnityEngine;

/// <summary>
/// Base of widgets and panels: a rectangle with an alpha.
/// </summary>
public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    /// <summary>
    /// The four corners in world space: bottom-left, top-left, top-right, bottom-right. A rect
    /// without a size of its own has them all at its position.
    /// </summary>
    public virtual Vector3[] worldCorners
    {
        get
        {
            Vector3 p = transform.position;
            return new Vector3[] { p, p, p, p };
        }
    }
}

/// <summary>
/// A widget: a rectangle of width x height pixels centred on its transform, with a colour.
/// </summary>
public class UIWidget : UIRect
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width
    {
        get { return mWidth; }
        set
        {
            mWidth = value;
            MarkAsChanged();
        }
    }

    public int height
    {
        get { return mHeight; }
        set
        {
            mHeight = value;
            MarkAsChanged();
        }
    }

    public override Vector3[] worldCorners
    {
        get
        {
            float x0 = -0.5f * mWidth;
            float y0 = -0.5f * mHeight;
            float x1 = x0 + mWidth;
            float y1 = y0 + mHeight;
            Transform t = transform;
            return new Vector3[]
            {
                t.TransformPoint(new Vector3(x0, y0, 0.0f)),
                t.TransformPoint(new Vector3(x0, y1, 0.0f)),
                t.TransformPoint(new Vector3(x1, y1, 0.0f)),
                t.TransformPoint(new Vector3(x1, y0, 0.0f))
            };
        }
    }

    /// <summary>
    /// Called when the size changed.
    /// </summary>
    public virtual void MarkAsChanged()
    {
    }

    /// <summary>
    /// Snaps the position to whole pixels and the scale to one.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
        Vector3 scale = transform.localScale;
        transform.localScale = new Vector3(Mathf.Sign(scale.x), Mathf.Sign(scale.y), 1.0f);
    }
}

/// <summary>
/// A text. With ResizeFreely the label takes the size of its text, with ResizeHeight it wraps at
/// its width and takes the height; there are no fonts here, so a glyph is half the font size wide.
/// </summary>
public class UILabel : UIWidget
{
    public enum Overflow
    {
        ShrinkContent,
        ResizeFreely,
        ResizeHeight
    }

    [SerializeField] protected string mText = string.Empty;
    [SerializeField] protected int mFontSize = 16;
    [SerializeField] protected Overflow mOverflow = Overflow.ShrinkContent;

    public string text
    {
        get { return mText; }
        set
        {
            mText = value == null ? string.Empty : value;
            MarkAsChanged();
        }
    }

    public Overflow overflowMethod
    {
        get { return mOverflow; }
        set
        {
            mOverflow = value;
            MarkAsChanged();
        }
    }

    private void Awake()
    {
        MarkAsChanged();
    }

    /// <summary>
    /// Sizes the label to its text as its overflow method asks.
    /// </summary>
    public override void MarkAsChanged()
    {
        float glyph = mFontSize * 0.5f;
        string[] lines = mText.Split('\n');
        if (mOverflow == Overflow.ResizeFreely)
        {
            int longest = 0;
            foreach (string line in lines)
            {
                longest = Mathf.Max(longest, line.Length);
            }
            mWidth = Mathf.CeilToInt(longest * glyph);
            mHeight = lines.Length * mFontSize;
        }
        else if (mOverflow == Overflow.ResizeHeight)
        {
            int perLine = Mathf.Max(1, Mathf.FloorToInt(mWidth / glyph));
            int count = 0;
            foreach (string line in lines)
            {
                count += Mathf.Max(1, Mathf.CeilToInt(line.Length / (float)perLine));
            }
            mHeight = count * mFontSize;
        }
    }
}

/// <summary>
/// Base of sprites: the filled part (0..1) of a filled sprite.
/// </summary>
public abstract class UIBasicSprite : UIWidget
{
    [SerializeField] protected float mFillAmount = 1.0f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

/// <summary>
/// A sprite of the atlas, by name.
/// </summary>
public class UISprite : UIBasicSprite
{
    [SerializeField] protected string mSpriteName;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}

/// <summary>
/// A panel: the alpha of everything under it.
/// </summary>
public class UIPanel : UIRect
{
    [SerializeField] protected float mAlpha = 1.0f;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }
}

/// <summary>
/// The root of an interface, scaled so that one unit under it is one pixel of a screen
/// manualHeight pixels high (NGUI's fixed-size scaling).
/// </summary>
public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    /// <summary>
    /// Interface pixels per screen pixel for the object's root; 1 outside a root.
    /// </summary>
    public static float GetPixelSizeAdjustment(GameObject go)
    {
        UIRoot root = NGUITools.FindInParents<UIRoot>(go);
        return root != null ? root.manualHeight / (float)Screen.height : 1.0f;
    }

    private void Update()
    {
        float size = 2.0f / manualHeight;
        transform.localScale = new Vector3(size, size, size);
    }
}

/// <summary>
/// Keeps an object at a side of the screen; the stand-in places nothing.
/// </summary>
public class UIAnchor : MonoBehaviour
{
}
