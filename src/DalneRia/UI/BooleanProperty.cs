/*
 * Shows a yes/no vehicle property as one of two localized texts, and can hide the property for one
 * of the two values. The texts are keys into the "Parts" localization sheet and are looked up each
 * time the string is read.
 */
using DalneRia.UI;

namespace DalneRia.UI
{
    public class BooleanProperty : VehicleObjectProperty<bool>
    {
        private bool _showIfTrue = true;
        private bool _showIfFalse = true;

        public BooleanProperty(string name, bool value, string trueText = null, string falseText = null)
            : base(name, value)
        {
            TrueText = trueText;
            FalseText = falseText;
        }

        public string TrueText { get; set; }
        public string FalseText { get; set; }

        public bool ShowIfTrue
        {
            get
            {
                return _showIfTrue;
            }

            set
            {
                _showIfTrue = value;
            }
        }

        public bool ShowIfFalse
        {
            get
            {
                return _showIfFalse;
            }

            set
            {
                _showIfFalse = value;
            }
        }

        /// <summary>
        /// Language.Get receives TrueText or FalseText as its key. Both are null unless they are
        /// passed to the constructor or set later.
        /// </summary>
        public override string RevealedValueString
        {
            get
            {
                if (Value)
                {
                    return Language.Get(TrueText, LocalizationSheet);
                }
                
				return Language.Get(FalseText, LocalizationSheet);
            }
        }

        /// <summary>
        /// Both checks must pass. With ShowIfFalse off and Value false, the property stays hidden
        /// even after it is revealed.
        /// </summary>
        public override bool ShouldBeShown
        {
            get { return base.ShouldBeShown && ((ShowIfTrue && Value) || (ShowIfFalse && !Value)); }
        }
    }
}
