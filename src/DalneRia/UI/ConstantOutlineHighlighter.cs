/*
 * Turns a constant outline in the HighlightSettings colour on or off. It does this through a
 * HighlightableObject component, which is found or added on first use and then cached.
 */
using UnityEngine;

namespace DalneRia.UI
{
    /// <summary>
    /// Highlights with a constant outline in the highlight colour.
    /// </summary>
    public class ConstantOutlineHighlighter : Highlighter
    {
        private HighlightableObject _highlightable;

        protected override void ShowHighlight(bool show)
        {
            if (_highlightable == null)
            {
                _highlightable = GetComponent<HighlightableObject>() ?? gameObject.AddComponent<HighlightableObject>();
            }
            if (show)
            {
                _highlightable.ConstantOn(HighlightSettings.HighlightColor);
            }
            else
            {
                _highlightable.ConstantOff();
            }
        }
    }
}
