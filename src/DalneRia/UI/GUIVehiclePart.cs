/*
 * Binds a GUI element to its UIVehiclePart. On Start it copies the part name into the label,
 * enables the part and gives the object an NGUI widget collider so that it receives mouse input.
 */
using UnityEngine;

namespace DalneRia.UI
{
    [RequireComponent(typeof(UIVehiclePart))]
    [RequireComponent(typeof(ScaleToFitLabel))]
    public class GUIVehiclePart : MonoBehaviour
    {
        public LocalizedLabel nameLabel;

        private UIVehiclePart _uiVehicleObject;

        private void Awake()
        {
            _uiVehicleObject = GetComponent<UIVehiclePart>() ?? gameObject.AddComponent<UIVehiclePart>();
        }

        private void Start()
        {
            if (nameLabel != null)
            {
                nameLabel.Text = _uiVehicleObject.PartName;
            }

            _uiVehicleObject.Enabled = true;

            NGUITools.AddWidgetCollider(gameObject);
        }
    }
}
