/*
 * Tracks how many of the rim's four nuts are fitted. Removing or replacing always sets all of them
 * at once, and SetNutCount calls OnStatusChanged only when the count actually changes.
 */
namespace DalneRia.Core {
	/// <summary>
	/// Wheel rim with the nuts that hold the wheel on.
	/// </summary>
	public class Rim : BreakableVehicleObject {
		private const int NumberOfNuts = 4;

		private int _nutCount = NumberOfNuts;

		public int NutCount {
			get { return _nutCount; }
		}

		public int MaxNutCount {
			get { return NumberOfNuts; }
		}

		public bool HasMissingNuts {
			get { return _nutCount < NumberOfNuts; }
		}

		public void RemoveNuts() {
			SetNutCount( 0 );
		}

		public void ReplaceNuts() {
			SetNutCount( NumberOfNuts );
		}

		private void SetNutCount( int nutCount ) {
			if( _nutCount == nutCount ) return;
			_nutCount = nutCount;
			OnStatusChanged();
		}
	}
}
