/*
 * Shows an enum-like value as localized text. It uses the string registered for the value or, if
 * there is none, the value's own ToString as the key in the "Parts" sheet.
 */
using System.Collections.Generic;

namespace DalneRia.UI
{
    public class EnumProperty<T> : VehicleObjectProperty<T>
    {
        private readonly System.Collections.Generic.Dictionary<T, string> _valueStrings =
            new System.Collections.Generic.Dictionary<T, string>();

        public EnumProperty(string name, T value)
            : base(name, value)
        {
        }

        public EnumProperty(string name) : base(name)
        {
        }

        /// <summary>
        /// Dictionary.Add throws if a string is already set for the key, so each value can be
        /// registered only once.
        /// </summary>
        public void SetValueString(T key, string value)
        {
            _valueStrings.Add(key, value);
        }

        public override string RevealedValueString
        {
            get
            {
                string valueString;

                return _valueStrings.TryGetValue(Value, out valueString)
                    ? Language.Get(valueString, LocalizationSheet)
                    : Language.Get(Value.ToString(), LocalizationSheet);
            }
        }
    }
}
