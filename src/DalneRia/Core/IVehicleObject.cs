/*
 * Contract for vehicle parts exposing broken and inspected state; StatusChanged passes the changed
 * object.
 */
using System;

namespace DalneRia.Core
{
	public interface IVehicleObject
	{
		event Action<IVehicleObject> StatusChanged;

		bool IsBroken { get; }

		bool IsInspected { get; set; }
	}
}
