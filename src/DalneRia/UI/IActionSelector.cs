/*
 * UI contract holding vehicle actions, removable by name, with an event when one is triggered.
 */
using System;
using DalneRia.Actions;

namespace DalneRia.UI
{
	public interface IActionSelector
	{
		event Action ActionTriggered;
		
		bool IsEmpty { get; }

		void AddAction(VehicleAction action);

		void RemoveAction(string name);
		
		void ClearActions();
	}
}
