/*
 * Vehicle part component whose adapter is a BrakeFluidContainerAdapter; everything else comes from
 * UIVehiclePart.
 */
using UnityEngine;

namespace DalneRia.UI
{
    [AddComponentMenu("CYNOLIN/Vehicle parts/Brakefluid container")]
    public class UIBrakeFluidContainer : UIVehiclePart
    {
        protected override VehicleObjectAdapter InstantiateAdapter()
        {
            return new BrakeFluidContainerAdapter();
        }
    }
}
