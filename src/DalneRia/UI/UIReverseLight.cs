/*
 * Reverse light part component that passes its LightPosition and itself to a ReverseLightAdapter.
 * Setting LightOn shows the state by switching an optional Light component and the emissive value
 * of a material on this object's renderer.
 */
namespace DalneRia.UI
{
	using static DalneRia.Core.ElectricalSystem;
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Reverse Light")]
	public class UIReverseLight : UIVehiclePart
	{
		#region Fields

		protected const string EmissiveStrengthProperty = "_EmissiveStrength";

		public LightPosition position;

		public Light lightObject;

		private Material _lightMaterial;

		private bool _lightOn;

		#endregion

		#region Properties

		public bool LightOn
		{
			get { return _lightOn; }
			set
			{
				_lightOn = value;
				ToggleLight(_lightOn);
			}
		}

		#endregion

		#region Methods

		#region UIVehiclePart

		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new ReverseLightAdapter(position, this);
		}
	
		#endregion

		protected override void Awake()
		{
			base.Awake();
			// Caches the first renderer material that has the _EmissiveStrength property, or null
			// if no material has it.
			_lightMaterial = FindLightMaterial( _gameObject.renderer.materials );
		}
		
		protected void ToggleLight(bool isOn)
		{
			if ( lightObject != null )
			{
				lightObject.enabled = isOn;
			}

			if ( _lightMaterial != null )
			{
				// Emission is set to 1 when on and 0 when off; if there is no matching material,
				// only the Light is switched.
				_lightMaterial.SetFloat( EmissiveStrengthProperty, isOn ? 1f : 0f );
			}
		}

		private Material FindLightMaterial(Material[] materials)
		{
			foreach ( var material in materials )
			{
				if ( material.HasProperty(EmissiveStrengthProperty) )
				{
					return material;
				}
			}

			return null;
		}

		#endregion
	}
}
