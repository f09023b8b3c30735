/*
 * Holds a named vehicle value that reads as "<?>" until it is revealed, and formats it as
 * localized "name: value" text. Revealing is also its IInspectable action, so the property can be
 * inspected only once. ValueChanged fires both when the value changes and when the property is
 * revealed, so listeners can refresh the text.
 */
using System;

namespace DalneRia.UI
{
    public abstract class VehicleObjectProperty : DalneRia.Actions.IInspectable
    {
        private const string UnknownValueString = "<?>";
        protected const string LocalizationSheet = "Parts";

        private object _value;
        private bool _isRevealed;
        private bool _showName = true;
        private bool _showUnknown = true;

        protected VehicleObjectProperty(string name, object value)
        {
            Name = name;
            ObjectValue = value;
        }

        public event Action<VehicleObjectProperty> ValueChanged;

        public virtual string Name { get; private set; }

        protected object ObjectValue
        {
            get { return _value; }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    OnValueChanged();
                }
            }
        }

        public bool IsRevealed
        {
            get { return _isRevealed; }
            set
            {
                if (_isRevealed != value)
                {
                    _isRevealed = value;
                    OnValueChanged();
                }
            }
        }

        public bool ShowName
        {
            get { return _showName; }
            set { _showName = value; }
        }

        public bool ShowIfUnknown
        {
            get { return _showUnknown; }
            set { _showUnknown = value; }
        }

        /// <summary>
        /// A property that is hidden while unknown appears once it is revealed. Subclasses add
        /// their own conditions on top of this.
        /// </summary>
        public virtual bool ShouldBeShown
        {
            get { return _showUnknown || IsRevealed; }
        }

        public virtual string ValueString
        {
            get { return IsRevealed ? RevealedValueString : UnknownValueString; }
        }

        /// <summary>
        /// Subclasses override this with formatted or localized text. It is read only after the
        /// property is revealed.
        /// </summary>
        public virtual string RevealedValueString
        {
            get { return ObjectValue.ToString(); }
        }

        public void Reveal()
        {
            IsRevealed = true;
        }

        protected void OnValueChanged()
        {
            if (ValueChanged != null)
            {
                ValueChanged(this);
            }
        }

        /// <summary>
        /// An unrevealed property with ShowName set reads as its localized name followed by ":
        /// &lt;?&gt;", or by " : &lt;?&gt;" in French.
        /// </summary>
        public override string ToString()
        {
            if (ShowName)
            {
				string separator = ": ";
				if (Language.CurrentLanguage() == LanguageCode.FR)
				{
					separator = " : ";
				}
                return Language.Get(Name, LocalizationSheet) + separator + ValueString;
            }

            return ValueString;
        }

        /// <summary>
        /// Once revealed, the property has nothing further to inspect.
        /// </summary>
        public bool CanBeInspected
        {
            get { return !_isRevealed; }
        }

        public string InspectResult
        {
            get { return this.ToString(); }
        }

        public void Inspect()
        {
            this.Reveal();
        }
    }
}
