/*
 * Wheel rim part component that moves its tire object between two poses: the one it had when the
 * adapter was created and the one given by removedTransform. Attach and Remove are called through
 * TireRimAdapter. They also switch the required UIObjectAccessController, so access is allowed
 * only while the tire is off.
 */
namespace DalneRia.UI
{
	using DalneRia.Core;
	using UnityEngine;

	[RequireComponent(typeof(DalneRia.UI.UIObjectAccessController))]
	[AddComponentMenu("CYNOLIN/Vehicle parts/Wheel rim")]
	public class UIRim : UIVehiclePart
	{
		public AccidentVehicle.WheelLocation location;

		public GameObject tireObject;
		public Transform removedTransform;

		private Vector3 _attachedPosition;
		private Quaternion _attachedRotation;
		private UIObjectAccessController _accessController;
		
		private UIObjectAccessController AccessController
		{
			get
			{
				// Looks up the access controller once and caches it; RequireComponent keeps one on
				// the same object.
				return _accessController ??  (_accessController = GetComponent<UIObjectAccessController>());
			}
		}

		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			// The attached pose is recorded here, during Awake, so the tire must start the scene
			// in its attached pose.
			_attachedPosition = tireObject.transform.localPosition;
			_attachedRotation = tireObject.transform.localRotation;
			return new TireRimAdapter(this, (int)location);
		}

		public void Remove()
		{
			tireObject.transform.localPosition = removedTransform.localPosition;
			tireObject.transform.localRotation = removedTransform.localRotation;
			AccessController.AllowsAccess = true;
		}

		public void Attach()
		{
			tireObject.transform.localPosition = _attachedPosition;
			tireObject.transform.localRotation = _attachedRotation;
			AccessController.AllowsAccess = false;
		}
	}
}
