/*
 * Tooltip whose label first grows freely to fit new text and is then limited to maxWidth, wrapping
 * onto more lines when wider. The Text setter sets the text and a flag. The next Update measures
 * the label once and calls ContentChanged on the base Tooltip.
 */
using DalneRia.UI;
using UnityEngine;

public class SimpleTooltip : Tooltip {
    public int maxWidth;

    private UILabel _label;
    private bool _resize;

    private void Awake() {
        _label = GetComponentInChildren<UILabel>();
    }

    public override string Text {
        set {
            if (_label == null) {
                return;
            }
        
            _label.overflowMethod = UILabel.Overflow.ResizeFreely;
            _label.text = value;
            _resize = true;
        }
    }

    protected override void Update() {
        base.Update();

        if (!_resize) {
            return;
        }

        CalculateLabelSize();
        _resize = false;
    }

    private void CalculateLabelSize() {
        // Example: with maxWidth 300, text measuring 420 wide becomes 300 wide and taller, while
        // text 200 wide keeps its size.
        if (_label.width > maxWidth) {
            _label.overflowMethod = UILabel.Overflow.ResizeHeight;
            _label.width = maxWidth;
        }
        ContentChanged();
    }

    
}
