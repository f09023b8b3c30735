using DalneRia.Utilities;
using UnityEngine;
using System;
using System.Linq;

namespace DalneRia.UI
{
    /// <summary>
    ///   A UI text element supporting localized.
    /// </summary>
    [RequireComponent(typeof (UILabel))]
    [ExecuteInEditMode]
    public class LocalizedLabel : MonoBehaviour, ITextDisplay
    {
        /// <summary>
        ///   The name of the localization sheet to pull data from.
        /// </summary>
        public LocalizationSheets.Sheet localizationSheet;
        
        /// <summary>
        ///   The unlocalized text that should be displayed on awake.
        /// </summary>
        public string unlocalizedText;
        
        /// <summary>
        ///   The UILabel component for this label.
        /// </summary>
        private UILabel _label;

        /// <summary>
        ///   Invoked when the content of the label changes.
        /// </summary>
        public event Action ContentChanged;

        /// <summary>
        ///   Gets a reference to the UILabel component.
        /// </summary>
        public UILabel Label
        {
            get
            {
                // The label is fetched lazily, so Text works even when called before Awake or in
                // edit mode.
                _label = _label ?? GetComponent<UILabel>();
                return _label;
            }
        }

        /// <summary>
        ///   Gets or sets the non-localized text of the label.
        /// </summary>
        public string Text
        {
            get { return unlocalizedText; }
            set
            {
                unlocalizedText = value;
                // The stored key is kept unlocalized so the getter returns it. Only the display
                // text is localized, using whichever sheet is set at this moment.
                Label.text = Localize(value);
                OnContentChanged();
            }
        }

        /// <summary>
        ///   Gets the localized text of the label.
        /// </summary>
        public string LocalizedText
        {
            get { return Label.text; }
        }

        /// <summary>
        ///   Returns a localized version of the given text using the Language
        ///   class.
        /// </summary>
        /// <param name="text">Text to localize</param>
        protected virtual string Localize(string text)
        {
            // If the referenced sheet no longer exists or is no longer loaded,
            // assume no sheet.
            if (string.IsNullOrEmpty(LocalizationSheets.Get(localizationSheet)))
                return Language.Get(text);

            return Language.Get(text, LocalizationSheets.Get(localizationSheet));
        }

        /// <summary>
        ///   Localizes the Label text on awake.
        /// </summary>
        private void Awake()
        {
            // An empty key leaves whatever text the UILabel already has.
            if (!string.IsNullOrEmpty(unlocalizedText))
                Label.text = Localize(unlocalizedText);
        }

        /// <summary>
        ///   Raises the content changed event.
        /// </summary>
        protected virtual void OnContentChanged()
        {
            // This fires after the label text has already changed, so listeners can read
            // LocalizedText.
            if (ContentChanged != null) ContentChanged();
        }
    }
}
