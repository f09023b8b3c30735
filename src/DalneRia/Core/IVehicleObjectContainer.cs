/*
 * Declares lookups over a vehicle's objects: all objects, or by type as a sequence, the first, a
 * random one or one by index. Each lookup comes in a generic form, limited to reference types
 * implementing IVehicleObject, and in a form taking a Type.
 */
using System;
using System.Collections.Generic;

namespace DalneRia.Core
{
	public interface IVehicleObjectContainer
	{
		IEnumerable<IVehicleObject> AllObjects { get; }

		IEnumerable<T> GetObjectsOfType<T>() where T : class, IVehicleObject;

		T GetFirstObjectOfType<T>() where T : class, IVehicleObject;

		T GetRandomObjectOfType<T>() where T : class, IVehicleObject;

		T GetObjectByIndex<T>(int index) where T : class, IVehicleObject;

		IEnumerable<IVehicleObject> GetObjectsOfType(Type type);

		IVehicleObject GetFirstObjectOfType(Type type);

		IVehicleObject GetRandomObjectOfType(Type type);

		IVehicleObject GetObjectByIndex(Type type, int index);
	}
}
