/*
 * Adapts the alternator as a part with a faulty status and inspect, replace and attach-belt
 * actions. It also holds the serpentine belt, which it does not observe, and uses it only to
 * decide whether replacement is allowed.
 */
using DalneRia.Actions;
using DalneRia.Core;

namespace DalneRia.UI
{
	public class AlternatorAdapter : VehicleObjectAdapter, IReplaceable
	{
		readonly Alternator _alternator;
		readonly SerpentineBelt _serpentineBelt;
		private BooleanProperty _broken;

		public AlternatorAdapter()
		{
			_alternator = AccidentVehicle.Current.GetFirstObjectOfType<Alternator>();
			_serpentineBelt = AccidentVehicle.Current.GetFirstObjectOfType<SerpentineBelt>();
			AddObservedObject(_alternator);
		}

		public override string PartName
		{
			get { return "ALTERNATOR"; }
		}

		protected override void CreateProperties()
		{
			_broken = new BooleanProperty(PartName + "_STATUS", _alternator.IsBroken)
			{
				FalseText = PartName + "_STATUS_NOT_FAULTY",
				TrueText = PartName + "_STATUS_FAULTY"
			};
			AddProperty(_broken);
		}

		protected override void UpdateProperties()
		{
			_broken.Value = _alternator.IsBroken;
		}

		protected override void CreateActions()
		{
			AddAction(new InspectAction(PartName, this));
			AddAction(new ReplaceAction(PartName, this));
			AddAction(new AttachSerpentineBeltAction(_serpentineBelt));
		}

		public bool CanBeReplaced
		{
			// Replacement needs a broken alternator whose fault has been revealed, and the
			// serpentine belt must already be removed. Replacing only clears the broken flag and
			// leaves the belt off.
			get { return _alternator.IsBroken && _broken.IsRevealed && _serpentineBelt.IsRemoved; }
		}

		public void Replace()
		{
			_alternator.IsBroken = false;
		}
	}
}
