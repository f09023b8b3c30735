/*
 * Vehicle part component whose adapter is a BatteryAdapter; everything else comes from
 * UIVehiclePart.
 */
using UnityEngine;

namespace DalneRia.UI
{
    [AddComponentMenu("CYNOLIN/Vehicle parts/Battery")]
    public class UIBattery : UIVehiclePart
    {
        protected override VehicleObjectAdapter InstantiateAdapter()
        {
            return new BatteryAdapter();
        }
    }
}
