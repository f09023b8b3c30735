/*
 * Shows a value against its maximum, without localization; for example, 3 and 5 read as "3/5".
 */
using DalneRia.UI;

namespace DalneRia.UI
{
    public class XOutOfYProperty<T> : VehicleObjectProperty<T>
    {
        private readonly T _maxValue;

        public XOutOfYProperty(string name, T value, T maxValue) : base(name, value)
        {
            _maxValue = maxValue;
        }

        public override string RevealedValueString
        {
            get { return Value + "/" + _maxValue; }
        }
    }
}
