/*
 * Indicator lamp part component that passes its front or back position, its side and itself to an
 * IndicatorAdapter. Setting LightOn to true switches the lamp on and starts a coroutine. The
 * coroutine flips the lamp every indicatorBlinkTime seconds until LightOn becomes false. The lamp
 * is shown through an optional Light component and the emissive value of the first renderer
 * material that has one.
 */
using System.Collections;

using static DalneRia.Core.ElectricalSystem;

using UnityEngine;

namespace DalneRia.UI
{
	[AddComponentMenu("CYNOLIN/Vehicle parts/Indicator Light")]
	public class UIIndicatorLight : UIVehiclePart
	{
		#region Types

		public enum IndicatorPosition
		{
			Back,
			Front
		}

		#endregion

		#region Fields

		public IndicatorPosition indicatorPosition;
	
		public LightPosition position;

		public float indicatorBlinkTime = 0.5f;

		public Light lightObject;

		protected const string EmissiveStrengthProperty = "_EmissiveStrength";

		private bool _blinking;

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
				// Any running blink is stopped by name before a new one starts, so setting true
				// twice never runs two blink loops at once.
				StopCoroutine("BlinkIndicators");
				if(_lightOn)
				{
					StartCoroutine("BlinkIndicators");
				}
			}
		}

		#endregion

		#region Methods

		#region UIVehiclePart

		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new IndicatorAdapter( indicatorPosition, position, this );
		}
	
		#endregion

		protected override void Awake()
		{
			base.Awake();
			_lightMaterial = FindLightMaterial( _gameObject.renderer.materials );
		}

		#region Helper coroutines

		private IEnumerator BlinkIndicators()
		{
			// With no emissive material there is no blinking, and the lamp keeps whatever state
			// ToggleLight last gave it.
			if(_lightMaterial == null)
			{
				yield break;
			}
			
			while(_lightOn)
			{
				// _blinking keeps its value between blink runs, and StartCoroutine runs this code
				// up to the first wait right away. So if the last run stopped with _blinking true,
				// the new run switches the lamp dark at once, even though the setter has just lit
				// it.
				_blinking = !_blinking;
				ToggleLight( _blinking );
				yield return new WaitForSeconds(indicatorBlinkTime);
			}
		}

		#endregion


		protected void ToggleLight(bool isOn)
		{
			if ( lightObject != null )
			{
				lightObject.enabled = isOn;
			}

			if ( _lightMaterial != null )
			{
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
