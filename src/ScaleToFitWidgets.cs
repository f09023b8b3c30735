/*
 * Resizes this widget to enclose every widget under widgetParent plus margins. It does this on
 * enable and, when rescaleOnUpdate is set, every frame.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class ScaleToFitWidgets : MonoBehaviour
{
    public Margins margins;
    public UnityEngine.Transform widgetParent;
    public bool rescaleOnUpdate;

    private UIWidget _widgetComponent;

    public UIWidget WidgetComponent
    {
        get
        {
            _widgetComponent = _widgetComponent ?? GetComponent<UIWidget>();
            return _widgetComponent;
        }
    }

    protected void Awake()
    {
        _widgetComponent = GetComponent<UIWidget>();
    }

    protected void OnEnable()
    {
        Rescale();
    }

    protected void Update()
    {
        if (rescaleOnUpdate)
        {
            Rescale();
        }
    }

    /// <summary>
    /// The size is zeroed before measuring, so this widget's old size cannot enlarge the bounds if
    /// it lies under widgetParent. Example: bounds of 100.7 by 40 centred at the origin, with
    /// margins left 10, right 20 and top and bottom 5, give width 130, height 50 and a position
    /// shifted 5 along x.
    /// </summary>
    public void Rescale()
    {
        WidgetComponent.width = 0;
        WidgetComponent.height = 0;

        var bounds = NGUIMath.CalculateRelativeWidgetBounds(widgetParent);

        WidgetComponent.width = (int)bounds.size.x + margins.left + margins.right;
        WidgetComponent.height = (int) bounds.size.y + margins.top + margins.bottom;

        transform.localPosition = bounds.center + new Vector3(
            margins.right - margins.left,
            margins.top - margins.bottom)/2;
    }

    [System.Serializable]
    public class Margins
    {
        public int left;
        public int right;
        public int top;
        public int bottom;
    }
}
