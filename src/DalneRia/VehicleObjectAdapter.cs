/*
 * Base for views that present vehicle parts to the UI. A subclass observes vehicle objects, builds
 * properties and actions in Initialize, and refreshes properties in UpdateProperties whenever an
 * observed object raises StatusChanged. Properties are pushed to an optional property display and
 * doable actions to an optional action selector. Replacing either clears the old one first and
 * refills the new one. Inspecting marks every observed object inspected and reveals every
 * property, and BecameInaccessible tells the owner the part can no longer be worked on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;
using UnityEngine;

namespace DalneRia
{
	public abstract class VehicleObjectAdapter : IInspectable
	{
		private IPropertyDisplay _propertyDisplay;
		private IActionSelector _actionSelector;
		private ITextDisplay _nameDisplay;
		
		/// <summary>
		/// Every action created is kept, doable or not, so later selector refreshes can add ones
		/// that have become doable.
		/// </summary>
		private readonly List<VehicleAction> _actionList = new List<VehicleAction>();
		private readonly List<IVehicleObject> _observedObjects = new List<IVehicleObject>();
		private readonly List<VehicleObjectProperty> _properties = new List<VehicleObjectProperty>();

		public event Action BecameInaccessible;

		public abstract String PartName { get; }

		protected abstract void CreateProperties();
		protected abstract void UpdateProperties();
		protected abstract void CreateActions();

		public String PropertyStatus
		{
			get
			{
				// Joins ToString of each shown property with commas; with properties A, B, C and B
				// hidden, the result is "A, C", and an empty string when none are shown.
				StringBuilder sb = new StringBuilder();
				int shownPropertyCount = 0;

				foreach (var property in _properties)
				{
					if (property.ShouldBeShown)
					{
						if (shownPropertyCount > 0)
							sb.Append(", ");

						sb.Append(property);
						shownPropertyCount++;
					}
				}

				return sb.ToString();
			}
		}

        protected MissionActionManager ActionManager
        {
            get
            {
                return MonoSingleton<MissionActionManager>.Instance;
            }
        }

		protected String LocalizationSheet
		{
			get { return LocalizationSheets.Get(LocalizationSheets.Sheet.Parts); }
		}

		public ITextDisplay NameDisplay
		{
			get { return _nameDisplay; }
			set
			{
				_nameDisplay = value;
				// The part name key is written as given, not passed through Localize.
				_nameDisplay.Text = PartName;
			}
		}

		public IPropertyDisplay PropertyDisplay
		{
			get { return _propertyDisplay; }
			set
			{
				// The old display is cleared before the new one is set, so properties are never
				// left on a display this adapter no longer uses.
				RemovePropertiesFromDisplay();
				_propertyDisplay = value;
				AddPropertiesToDisplay();
			}
		}

		public IActionSelector ActionSelector
		{
			get { return _actionSelector; }
			set
			{
				RemoveActionsFromSelector();
				_actionSelector = value;
				AddActionsToSelector();
			}
		}

		/// <summary>
		/// Properties are created before actions because some actions read part state or this
		/// adapter when built. Both must exist before any observed object raises StatusChanged,
		/// since UpdateProperties writes the property fields.
		/// </summary>
		public virtual void Initialize()
		{
			CreateProperties();
			CreateActions();
		}

        public virtual void ShowActions()
        {
            AddActionsToSelector();
        }

		public virtual void HideActions()
		{
			RemoveActionsFromSelector();
		}

		public virtual void ShowProperties()
		{
			AddPropertiesToDisplay();
		}

		public virtual void HideProperties()
		{
			RemovePropertiesFromDisplay();
		}

        /// <summary>
        /// Clearing and re-adding re-checks IsDoable on every action, so actions whose conditions
        /// changed appear or disappear.
        /// </summary>
        public virtual void UpdateActions()
        {
            if (_actionSelector != null)
            {
                RemoveActionsFromSelector();
                AddActionsToSelector();
            }
        }

		protected virtual void OnBecameInaccessible()
		{
			if (BecameInaccessible != null)
				BecameInaccessible();
		}

		protected virtual String Localize(String key)
		{
			return global::Language.Get(key, LocalizationSheet);
		}

		/// <summary>
		/// A property added while a display is attached is pushed to it at once; otherwise it
		/// appears when a display is set or ShowProperties runs.
		/// </summary>
		protected void AddProperty(VehicleObjectProperty property)
		{
			_properties.Add(property);
			RegisterPropertyEvents(property);

			if (PropertyDisplay != null)
				PropertyDisplay.AddProperty(property);
		}

		protected void RemoveProperty(VehicleObjectProperty property)
		{
			UnregisterPropertyEvents(property);
			_properties.Remove(property);
		}

		protected void ClearProperties()
		{
			foreach (var property in _properties)
				UnregisterPropertyEvents(property);

			_properties.Clear();
		}

		protected void RevealAllProperties()
		{
			_properties.ForEach(property => property.Reveal());
		}

		protected virtual void AddAction(VehicleAction action)
		{
			_actionList.Add(action);

			// An action is shown only if doable at the moment it is added; later changes show up
			// only through UpdateActions or ShowActions.
			if (_actionSelector != null && action.IsDoable)
				_actionSelector.AddAction(action);
		}

		/// <summary>
		/// The handler is subscribed here at once, so observation starts in the subclass
		/// constructor, before Initialize.
		/// </summary>
		protected void AddObservedObject(IVehicleObject obj)
		{
			_observedObjects.Add(obj);
			obj.StatusChanged += OnTargetStatusChanged;
		}

		/// <summary>
		/// Subscribes to every observed object and property; paired with UnregisterEventHandlers,
		/// which removes the same handlers.
		/// </summary>
		protected virtual void RegisterEventHandlers()
		{
			foreach (var obj in _observedObjects)
				obj.StatusChanged += OnTargetStatusChanged;

			foreach (var property in _properties)
				RegisterPropertyEvents(property);
		}

		protected virtual void UnregisterEventHandlers()
		{
			foreach (var obj in _observedObjects)
				obj.StatusChanged -= OnTargetStatusChanged;

			// Property handlers are removed directly rather than through UnregisterPropertyEvents,
			// so an override of that method is not used here.
			foreach (var property in _properties)
				property.ValueChanged -= OnPropertyChanged;
		}

		protected virtual void RegisterPropertyEvents(VehicleObjectProperty property)
		{
			property.ValueChanged += OnPropertyChanged;
		}
		
		protected virtual void UnregisterPropertyEvents(VehicleObjectProperty property)
		{
			property.ValueChanged -= OnPropertyChanged;
		}

		protected virtual void OnPropertyChanged(VehicleObjectProperty property)
		{
			if (PropertyDisplay != null)
				PropertyDisplay.UpdateProperty(property);
		}

		/// <summary>
		/// Any observed object changing reruns the whole UpdateProperties of the subclass,
		/// whichever object changed.
		/// </summary>
		protected virtual void OnTargetStatusChanged(IVehicleObject target)
		{
			UpdateProperties();
		}

		protected virtual void RegisterTargetEvents(IVehicleObject target)
		{
			target.StatusChanged += OnTargetStatusChanged;
		}

		protected virtual void UnregisterTargetEvents(IVehicleObject target)
		{
			target.StatusChanged -= OnTargetStatusChanged;
		}

		/// <summary>
		/// Does nothing without a display; otherwise every property is added, shown or not, and the
		/// display decides visibility.
		/// </summary>
		private void AddPropertiesToDisplay()
		{
			if (_propertyDisplay == null)
				return;

			foreach (var property in _properties)
				_propertyDisplay.AddProperty(property);
		}

		private void RemovePropertiesFromDisplay()
		{
			if (_propertyDisplay != null)
                _propertyDisplay.ClearProperties();
		}

		private void AddActionsToSelector()
		{
			if (_actionSelector == null)
				return;

			foreach (var action in _actionList)
			{
				if (action.IsDoable)
					_actionSelector.AddAction(action);
			}
		}

		private void RemoveActionsFromSelector()
		{
			if (_actionSelector != null)
				_actionSelector.ClearActions();
		}

		public bool CanBeInspected
		{
			// Any is false on an empty list, so adapters with no properties cannot be inspected.
			get { return _properties.Any(prop => !prop.IsRevealed); }
		}

		public String InspectResult
		{
			get { return PropertyStatus; }
		}

		/// <summary>
		/// Every observed object is marked inspected, which enables the IsInspected checks in
		/// report, repair and replace conditions.
		/// </summary>
		public virtual void Inspect()
		{
			_observedObjects.ForEach(obj => obj.IsInspected = true);
			RevealAllProperties();
		}
	}
}
