/*
 * Adapts the distributor as a part with a faulty status and inspect and replace actions.
 * Replacement clears the fault and reveals all properties.
 */
using DalneRia.Actions;
using DalneRia.Core;

namespace DalneRia.UI
{
	public class DistributorAdapter : VehicleObjectAdapter, IReplaceable
	{
		readonly Distributor _distributor;
		private BooleanProperty _broken;

		public DistributorAdapter()
		{
			_distributor = AccidentVehicle.Current.GetFirstObjectOfType<Distributor>();
			AddObservedObject(_distributor);
		}

		bool IReplaceable.CanBeReplaced
		{
			// Only a revealed fault can be replaced. A broken distributor whose status is still
			// hidden cannot be replaced.
			get { return _broken.IsRevealed && _distributor.IsBroken; }
		}

		void IReplaceable.Replace()
		{
			_distributor.IsBroken = false;
			// Revealing after replacement shows the new not-faulty status without another
			// inspection.
			RevealAllProperties();

		}

		public override string PartName
		{
			get { return "DISTRIBUTOR_CAP"; }
		}

		protected override void CreateProperties()
		{
			CreateStatusProperty();
		}

		protected override void UpdateProperties()
		{
			_broken.Value = _distributor.IsBroken;
		}

		protected override void CreateActions()
		{
			AddAction(new InspectAction(PartName, this));
			AddAction(new ReplaceAction(PartName, this));
		}

        private void CreateStatusProperty()
		{
            _broken = new BooleanProperty(PartName + "_STATUS", _distributor.IsBroken)
			{
				FalseText = PartName + "_STATUS_NOT_FAULTY",
				TrueText = PartName + "_STATUS_FAULTY"
			};
            AddProperty(_broken);
		}
    }
}
