/*
 * Vehicle part component whose adapter is an AlternatorAdapter; everything else comes from
 * UIVehiclePart.
 */
using UnityEngine;

namespace DalneRia.UI
{
    [AddComponentMenu("CYNOLIN/Vehicle parts/Alternator")]
    public class UIAlternator : UIVehiclePart
    {
        protected override VehicleObjectAdapter InstantiateAdapter()
        {
            return new AlternatorAdapter();
        }
    }
}
