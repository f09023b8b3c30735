/*
 * Copies the on/off state of each dashboard warning light from the vehicle's WarningLights object
 * to a UI panel. The constructor subscribes to status changes and syncs once immediately. Each
 * change then rewrites every light except None.
 */
using System;
using DalneRia.Core;
using DalneRia.UI;
using UnityEngine;

namespace DalneRia
{
    /// <summary>
    /// This class adapts a dashboard / instrument panel.
    /// </summary>
    public class WarningLightAdapter
    {
        private readonly DashboardWarningLights _uiLights;
        private readonly WarningLights _lights;

        public WarningLightAdapter(DashboardWarningLights uiLights)
        {
            _uiLights = uiLights;
            _lights = AccidentVehicle.Current.GetFirstObjectOfType<WarningLights>();
            RegisterEvents(_lights);
            UpdateUIObject();
        }

        private void RegisterEvents(WarningLights lights)
        {
            // UpdateUIObject's optional IVehicleObject parameter lets it serve as the
            // StatusChanged handler; the argument is ignored.
            lights.StatusChanged += UpdateUIObject;
        }

        private void UpdateUIObject(IVehicleObject obj = null)
        {
            // Every enum value is pushed on each change, not only the light that changed.
            foreach (var lightObject in Enum.GetValues(typeof (WarningLights.Lights)))
            {
                var light = (WarningLights.Lights)lightObject;
                // None is a value of the enum but not a real light, so it is skipped.
                if (light == WarningLights.Lights.None)
                    continue;
                
                _uiLights.SetLightStatus(light, _lights.GetLight(light));
            }
        }

    }
}
