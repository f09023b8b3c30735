using DalneRia.Core;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DalneRia.UI
{
    /// <summary>
    ///   Displays properties as a dynamically generated data table. Labels are
    ///   generated for a property's name and value and added under this 
    ///   element.
    /// </summary>
    [RequireComponent(typeof(UITable))]
    public class PropertyTable : MonoBehaviour, IPropertyDisplay
    {
        #region Editor fields

        /// <summary>
        /// The label prefab to use when displaying property names.
        /// </summary>
        public UILabel propertyNameLabelPrefab;

        /// <summary>
        /// The label prefab to use when displaying property values.
        /// </summary>
        public UILabel propertyValueLabelPrefab;
        #endregion

        /// <summary>
        ///   A list of properties that this property table is currently 
        ///   displaying.
        /// </summary>
        private List<PropertyEntry> _properties = new List<PropertyEntry>();

        /// <summary>
        ///   The number of rows added since the table was last cleared; it
        ///   names the labels of the next row.
        /// </summary>
        private int _rowsAdded;

        /// <summary>
        ///   Gets a reference to the table.
        /// </summary>
        public UITable Table { get; private set; }

        /// <summary>
        ///   Gets the total number of properties stored in this property table 
        ///   instance.
        /// </summary>
        public int PropertyCount
        {
            get { return _properties.Count; }
        }

        /// <summary>
        ///   Gets a value indicating if there are any properties to display.
        /// </summary>
        public bool IsEmpty
        {
            get { return (_properties.Count == 0); }
        }

        protected void Awake()
        {
            // Store a reference to the table component this element is attached
            // to.
            Table = GetComponent<UITable>();
        }

        /// <summary>
        ///   Adds a property to the property table.
        /// </summary>
        public void AddProperty(VehicleObjectProperty property)
        {
            // Instantiate a prefab object for the property name.
            UILabel nameLabel = InstantiateLabel(propertyNameLabelPrefab,
                _rowsAdded.ToString("D3") + "0 name");
            // Labels are named with the row number in three digits followed by "0 name" or
            // "1 value", so that the third row reads "0020 name" and "0021 value", keeping each
            // name before its value, and the rows in the order added, when the table orders
            // children by name. A removed row's number is not used again.
            nameLabel.text = Language.Get(property.Name, LocalizationSheets.Get(LocalizationSheets.Sheet.Parts));

            // Instantiate a prefab object for the property value.
            UILabel valueLabel = InstantiateLabel(propertyValueLabelPrefab,
                _rowsAdded.ToString("D3") + "1 value");
            _rowsAdded++;
            // Only the value label is refreshed later by UpdateProperty. The name stays as it was
            // first set.
            valueLabel.text = property.ValueString;

            // Store the properties we added to the table so they can be
            // referenced later.
            var propertyEntry = new PropertyEntry
            {
                Property = property,
                NameLabel = nameLabel,
                ValueLabel = valueLabel
            };

            // Add the entry as a property to the list.
            _properties.Add(propertyEntry);
            
            // Reposition the table.
            Table.Reposition();
        }

        /// <summary>
        ///   Updates a property in the table. If the property is not in the 
        ///   table, it is added.
        /// </summary>
        public void UpdateProperty(VehicleObjectProperty property)
        {
            // Find the property that has been changed.
            var index = _properties.FindIndex(
                entry => (entry.Property == property));

            // Matching is by reference, so an equal but separate property object is added as a new
            // row.
            if (index < 0)
            {
                // If the property is not already in the table, add it.
                AddProperty(property);
                return;
            }

            // If the property already exists in the table, update the value 
            // label.
            _properties[index].ValueLabel.text = property.ValueString;

            // Reposition the table.
            Table.Reposition();
        }

        /// <summary>
        ///   Removes a property from the table.
        /// </summary>
        public void RemoveProperty(VehicleObjectProperty property)
        {
            var index = _properties.FindIndex(
               entry => (entry.Property == property));

            if (index < 0)
                return;

            // The labels are removed before the entry, while the index still refers to them.
            RemoveLabels(_properties[index]);
            _properties.RemoveAt(index);
            Table.Reposition();
        }

        /// <summary>
        ///   Clears all properties from the table.
        /// </summary>
        public void ClearProperties()
        {
            foreach (var entry in _properties)
                RemoveLabels(entry);

            _properties.Clear();
            _rowsAdded = 0;
            // The table is repositioned even when it was already empty.
            Table.Reposition();
        }

        /// <summary>
        ///   Instantiates a label prefab and makes it a child of this element.
        /// </summary>
        /// <param name="prefab">The label prefab to use.</param>
        /// <param name="labelName">The name to give the label.</param>
        private UILabel InstantiateLabel(UILabel prefab, string labelName)
        {
            // Create an instance of the prefab.
            var instance = Instantiate(prefab) as UILabel;

            if (instance == null)
            {
                Debug.LogError("Failed to instantiate label prefab");
                // Null is returned after logging, and AddProperty writes to the result unchecked.
                return null;
            }

            // Give the instance its name
            instance.name = labelName;

            // We can't just do these things in a constructor, since parenting 
            // must be done after instantiation.
            instance.transform.parent = transform;

            // Ensure transform values are set to the prefab values.
            instance.transform.localScale = prefab.transform.localScale;
            // The local position is not copied, because the UITable places each child when it
            // repositions.
            instance.transform.localRotation = prefab.transform.localRotation;

            //Make the label object visible in the hierarchy
            instance.gameObject.SetActive(true);

            return instance;
        }

        /// <summary>
        /// Removes the labels associated with the specified property entry 
        /// from the property table.
        /// </summary>
        private void RemoveLabels(PropertyEntry entry)
        {
            // Hide both labels instantly
            entry.NameLabel.gameObject.SetActive(false);
            // Labels are hidden first, because Destroy is deferred to the end of the frame and the
            // table would otherwise still show them until then.
            entry.ValueLabel.gameObject.SetActive(false);

            // Destroy both labels after the current frame
            Destroy(entry.NameLabel.gameObject);
            Destroy(entry.ValueLabel.gameObject);
        }

        /// <summary>
        /// A struct containing entries invovled with a scene properties.
        /// This struct is used to ease the addition and removal of properties
        /// from the property table, and to be able to reference the updating
        /// parts of specific property.
        /// </summary>
        private struct PropertyEntry
        {
            /// <summary>
            /// Reference to the scene property.
            /// </summary>
            public VehicleObjectProperty Property;

            /// <summary>
            /// Reference to the labels representing the name.
            /// </summary>
            public UILabel NameLabel;

            /// <summary>
            /// Reference to the labels representing the value.
            /// </summary>
            public UILabel ValueLabel;
        }
    }
}
