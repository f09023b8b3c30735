using NGUI.Extensions;
using UnityEngine;
using System.Collections.Generic;
using DalneRia.Core;

namespace DalneRia.UI
{
    /// <summary>
    ///   A UI element responsible for displaying various warning lights.
    /// </summary>
    public class DashboardWarningLights : MonoBehaviour
    {
        #region Editor fields

        /// <summary>
        ///   The warning light for the battery.
        /// </summary>
        public UISprite batteryWarning;

        /// <summary>
        ///   The warning light for the oil.
        /// </summary>
        public UISprite oilWarning;

        /// <summary>
        ///   The warning light for the lights.
        /// </summary>
        public UISprite lightsWarning;

        /// <summary>
        ///   The warning light for the coolant.
        /// </summary>
        public UISprite coolantWarning;

        /// <summary>
        ///   The warning light for the handbrake.
        /// </summary>
        public UISprite handbrake;

        /// <summary>
        ///   The warning light for the brakes.
        /// </summary>
        public UISprite brakeWarning;

        /// <summary>
        ///   The warning light for the temperature.
        /// </summary>
        public UISprite tempratureWarning;

        /// <summary>
        ///   The warning light for the fuel.
        /// </summary>
        public UISprite fuelWarning;

        #endregion

        /// <summary>
        ///   A mapping between the actual warning lights and their UI 
        ///   representation.
        /// </summary>
        private Dictionary<WarningLights.Lights, UISprite> _sprites;

        
        /// <summary>
        /// Every enum value used with SetLightStatus must appear in this map, or the lookup throws.
        /// </summary>
        private void Awake()
        {
            // Initialize mapping.
            _sprites = new Dictionary<WarningLights.Lights, UISprite>
            {
                { WarningLights.Lights.Battery, batteryWarning },
                { WarningLights.Lights.Fuel, fuelWarning },
                { WarningLights.Lights.HandBrakeOn, handbrake },
                { WarningLights.Lights.LightWarning, lightsWarning },
                { WarningLights.Lights.BrakeWarning, brakeWarning },
                { WarningLights.Lights.OilWarning, oilWarning },
                { WarningLights.Lights.CoolantWarning, coolantWarning },
                { WarningLights.Lights.TemperatureWarning, tempratureWarning }
            };

            // Ensure all warning lights are off by default.
            foreach (var sprite in _sprites.Values)
                SetLight(sprite, false);

            // The adapter is created but not stored here, so its lifetime depends on whatever it
            // hooks into in its constructor.
            new WarningLightAdapter(this);
        }

        /// <summary>
        ///   Sets the status of a given warning light
        /// </summary>
        /// <param name="target">The warning light.</param>
        /// <param name="isOn">True if the light is on, otherwise false.</param>
        public void SetLightStatus(WarningLights.Lights target, bool isOn)
        {
            // An unmapped light throws KeyNotFoundException, not a silent no-op.
            SetLight(_sprites[target], isOn);
        }

        /// <summary>
        ///   Sets the status of a given UISprite
        /// </summary>
        /// <param name="sprite">The UISprite.</param>
        /// <param name="isOn">True if the light is on, otherwise false.</param>
        private void SetLight(UISprite sprite, bool isOn)
        {
            // On and off are expressed only through the sprite's enabled flag, so the GameObject
            // stays active either way.
            sprite.enabled = isOn;
        }
    }
}
