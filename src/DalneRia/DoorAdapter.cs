/*
 * Adapts the vehicle's first door as a part with a locked or unlocked status and inspect and
 * unlock actions. It serves as the IUnlockable that UnlockAction calls. SetOpen writes the door's
 * open flag directly, without any action.
 */
using DalneRia.Actions;
using DalneRia.UI;
using DalneRia.Core;

namespace DalneRia
{
	public class DoorAdapter : VehicleObjectAdapter, IUnlockable
	{
		readonly Door _door;
		private BooleanProperty _unlocked;

		public DoorAdapter()
		{
			_door = AccidentVehicle.Current.GetFirstObjectOfType<Door>();
			AddObservedObject(_door);
		}

		public override string PartName
		{
			get { return "DOOR"; }
		}

		protected override void CreateProperties()
		{
			// The property holds the inverse of IsLocked, so true means unlocked. UpdateProperties
			// keeps the same inversion.
			_unlocked = new BooleanProperty(PartName + "_STATUS", !_door.IsLocked)
			{
				FalseText = PartName + "_LOCKED",
				TrueText = PartName + "_UNLOCKED"
			};
			AddProperty(_unlocked);
		}

		protected override void UpdateProperties()
		{
			_unlocked.Value = !_door.IsLocked;
		} 

		protected override void CreateActions()
		{
			AddAction(new InspectAction(PartName, this));
			AddAction(new UnlockAction(PartName, this));
		}

		public void Unlock()
		{
			_door.IsLocked = false;
		}

        public bool IsLocked
        {
            get { return _door.IsLocked; }
        }

        public void SetOpen(bool open)
		{
			_door.IsOpen = open;
		}
	}
}
