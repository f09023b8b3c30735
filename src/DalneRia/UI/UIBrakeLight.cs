/*
 * Turns a brake light's scene light and its material's emission on and off through LightOn. Its
 * adapter is a BrakeLightAdapter built from the light's position and this component.
 */
using UnityEngine;

namespace DalneRia.UI
{
    [AddComponentMenu("CYNOLIN/Vehicle parts/Brake Light")]
    public class UIBrakeLight : UIVehiclePart
    {
        protected const string EmissiveStrengthProperty = "_EmissiveStrength";

        public DalneRia.Core.ElectricalSystem.LightPosition position;

        public UnityEngine.Light lightObject;

        protected Material _lightMaterial;

        protected bool _lightOn;

        protected override VehicleObjectAdapter InstantiateAdapter()
        {
            return new BrakeLightAdapter(position, this);
        }

        public virtual bool LightOn
        {
            get { return _lightOn; }
            set
            {
                _lightOn = value;
                ToggleLight(_lightOn);
            }
        }

        /// <summary>
        /// The base Awake sets _gameObject, so that call must come first. Reading
        /// renderer.materials gives this renderer its own material instances, so changing the
        /// emission affects only this light.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            _lightMaterial = FindLightMaterial(_gameObject.renderer.materials);
        }

        protected void ToggleLight(bool isOn)
        {
            if (lightObject != null)
            {
                lightObject.enabled = isOn;
            }

            if (_lightMaterial != null)
            {
                _lightMaterial.SetFloat(EmissiveStrengthProperty, isOn ? 1 : 0);
            }
        }

        /// <summary>
        /// Returns the first material that has _EmissiveStrength. If there is none, ToggleLight
        /// switches only the Light component.
        /// </summary>
        private Material FindLightMaterial(Material[] materials)
        {
            foreach (var material in materials)
            {
                if (material.HasProperty(EmissiveStrengthProperty))
                {
                    return material;
                }
            }

            return null;
        }
    }
}
