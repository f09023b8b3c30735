/*
 * Vehicle part component whose adapter is a CoolantFluidContainerAdapter; everything else comes
 * from UIVehiclePart.
 */
using UnityEngine;

namespace DalneRia.UI
{
    [AddComponentMenu("CYNOLIN/Vehicle parts/Coolant Fluid Container")]
    public class UICoolantFluidContainer : UIVehiclePart
    {
        protected override VehicleObjectAdapter InstantiateAdapter()
        {
            return new CoolantFluidContainerAdapter();
        }
    }
}
