/*
 * Keeps a jack UI object in sync with one wheel system's JackAttached flag. Each wheel status
 * change attaches the UI jack while the flag is set. Otherwise it removes the UI jack and raises
 * BecameInaccessible. The adapter has no properties or actions.
 */
using System;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
    public class JackAdapter : VehicleObjectAdapter
    {
        private readonly WheelSystem _wheelSystem;
        private readonly UIJack _jack;

        public JackAdapter(UIJack jack, int id)
        {
            // The id is an index among the vehicle's WheelSystem objects, not a brake position.
            _wheelSystem = AccidentVehicle.Current.GetObjectByIndex<WheelSystem>(id);
            _jack = jack;

            AddObservedObject(_wheelSystem);
        }

        public override String PartName
        {
            get { return "JACK"; }
        }

        protected override void CreateProperties()
        {
            // do nothing
        }

        protected override void UpdateProperties()
        {
            UpdateUIObject();
        }

        protected override void CreateActions()
        {
            // do nothing
        }

        private void UpdateUIObject()
        {
            // The flag is read on every wheel status change, so Remove and BecameInaccessible can
            // fire repeatedly while the jack stays off.
            if (!_wheelSystem.JackAttached)
            {
                _jack.Remove();
                OnBecameInaccessible();
            }
            else
            {
                _jack.Attach();
            }
        }
    }
}
