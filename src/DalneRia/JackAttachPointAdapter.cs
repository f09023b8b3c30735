/*
 * Mirrors one wheel system's JackAttached flag onto an attach-point UI object. It raises
 * BecameInaccessible once a jack is on, the reverse of JackAdapter, which closes when the jack is
 * off. It has no properties or actions.
 */
using System;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
    public class JackAttachPointAdapter : VehicleObjectAdapter
    {
        private readonly WheelSystem _wheelSystem;
        private readonly UIJackAttachPoint _uiObject;

        public JackAttachPointAdapter(UIJackAttachPoint uiObject, int id)
        {
            _uiObject = uiObject;
            _wheelSystem = AccidentVehicle.Current.GetObjectByIndex<WheelSystem>(id);
            AddObservedObject(_wheelSystem);
        }

        public override String PartName
        {
            get { return "JACK_ATTACH_POINT"; }
        }

        protected override void CreateProperties()
        {
            // do nothing
        }

        protected override void UpdateProperties()
        {
            // The UI flag is written before the check, so it is current even on the change that
            // closes this view.
            _uiObject.JackAttached = _wheelSystem.JackAttached;

            // Fires on every status change while the jack stays attached, not only on the first.
            if (_wheelSystem.JackAttached)
                OnBecameInaccessible();
        }

        protected override void CreateActions()
        {
            // do nothing
        }
    }
}
