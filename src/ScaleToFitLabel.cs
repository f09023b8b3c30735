using UnityEngine;

/// <summary>
/// Keeps its widget the size of the label below it plus the margins, so a background or collider
/// always covers the text.
/// </summary>
[RequireComponent(typeof(UIWidget))]
public class ScaleToFitLabel : MonoBehaviour
{
    public ScaleToFitWidgets.Margins margins = new ScaleToFitWidgets.Margins();

    private UIWidget _widget;
    private UILabel _label;

    private void Awake()
    {
        _widget = GetComponent<UIWidget>();
        foreach (UILabel label in GetComponentsInChildren<UILabel>())
        {
            if (label != _widget)
            {
                _label = label;
                break;
            }
        }
    }

    private void LateUpdate()
    {
        if (_label == null)
        {
            return;
        }
        _widget.width = _label.width + margins.left + margins.right;
        _widget.height = _label.height + margins.top + margins.bottom;
    }
}
