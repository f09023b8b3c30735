/*
 * UI contract that shows vehicle object properties, added, updated or removed one at a time, or
 * cleared.
 */
namespace DalneRia.UI
{
	public interface IPropertyDisplay
	{
		void AddProperty(VehicleObjectProperty property);

		void UpdateProperty(VehicleObjectProperty property);

		void RemoveProperty(VehicleObjectProperty property);

		void ClearProperties();
	}
}
