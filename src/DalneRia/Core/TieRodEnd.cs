namespace DalneRia.Core {
	/// <summary>
	/// Tie rod end of a front wheel. A broken one cannot be fixed on the road, only reported.
	/// </summary>
	public class TieRodEnd : BreakableVehicleObject {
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
