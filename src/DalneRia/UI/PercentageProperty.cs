/*
 * Shows a fraction as a percentage, listed with its name even while the value is unrevealed.
 */
namespace DalneRia.UI
{
    public class PercentageProperty : VehicleObjectProperty<float>
    {
        public PercentageProperty(string name, float value)
            : base(name, value)
        {
            ShowIfUnknown = true;
            ShowName = true;
        }

        public int Decimals { get; set; }

        public override string RevealedValueString
        {
            // With Decimals 1, 0.256 formats as about 25.6 %; the default of 0 gives 26 %. Spacing
            // and symbol follow the current culture.
            get { return Value.ToString("P" + Decimals); }
        }
    }
}
