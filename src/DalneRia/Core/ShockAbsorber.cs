namespace DalneRia.Core {
	/// <summary>
	/// Shock absorber of a wheel's suspension. A broken one cannot be fixed on the road, only reported.
	/// </summary>
	public class ShockAbsorber : BreakableVehicleObject {
		private bool _isReported;

		public bool IsReported {
			get { return _isReported; }
		}

		public void Report() {
			if( _isReported ) return;
			_isReported = true;
			OnStatusChanged();
		}
	}
}
