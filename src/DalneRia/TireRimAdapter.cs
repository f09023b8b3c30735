/*
 * Shows the nut count of one wheel's rim and keeps a rim UI object in step with whether the tire
 * is attached. The actions remove and replace the tire and its nuts. Only the wheel system is
 * observed, so the nut count refreshes when that wheel raises StatusChanged. The view raises
 * BecameInaccessible once the tire is off.
 */
using System;
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
    public class TireRimAdapter : VehicleObjectAdapter
    {
        private readonly UIRim _uiObject;
        private readonly Rim _rim;
        private readonly WheelSystem _wheelSystem;

        private XOutOfYProperty<int> _numberOfNuts;

        public TireRimAdapter(UIRim uiObject, int id)
        {
            _uiObject = uiObject;
            _wheelSystem = AccidentVehicle.Current.GetObjectByIndex<WheelSystem>(id);
            _rim = _wheelSystem.Rim;
            AddObservedObject(_wheelSystem);
        }

        public override String PartName
        {
            get { return "RIM"; }
        }

        protected override void CreateProperties()
        {
            // The nut property is revealed from the start, so this adapter's CanBeInspected is
            // false because no property is left unrevealed.
            _numberOfNuts = new XOutOfYProperty<int>("NUTS", _rim.NutCount, _rim.MaxNutCount) {IsRevealed = true};
            AddProperty(_numberOfNuts);
        }

        protected override void UpdateProperties()
        {
            // The count is refreshed before the UI sync, so it is current even on the change that
            // detaches the tire.
            _numberOfNuts.Value = _rim.NutCount;
            UpdateUIObject();
        }

        protected override void CreateActions()
        {
            AddAction(new RemoveTireAction(_wheelSystem));
            AddAction(new ReplaceTireAction(_wheelSystem));
            AddAction(new RemoveNutsAction(_rim));
            AddAction(new ReplaceNutsAction(_rim));
        }

        private void UpdateUIObject() 
        {
            // When the tire is off, the UI rim is removed and the view closes; otherwise the UI
            // rim is attached, on every status change.
            if (!_wheelSystem.TireAttached)
            {
                _uiObject.Remove();
                OnBecameInaccessible();
            }
            else
            {
                _uiObject.Attach();
            }
        }
    }
}
