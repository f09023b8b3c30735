namespace DalneRia.Core {
	/// <summary>
	/// Container for the parts that fire the engine.
	/// </summary>
	public class IgnitionSystem : VehicleObjectComposite {
		public IgnitionSystem() {
			AddChild( new Distributor() );
			AddChild( new IgnitionCoil() );
		}
	}
}
