/*
 * Makes the vehicle door clickable with a tooltip, the same way UIVehiclePart does, but holds a
 * DoorAdapter directly. Awake creates and initializes the adapter and Start caches the shared UI
 * manager. Mouse and hover events then point the shared tooltip at that adapter. A left click
 * opens the tooltip's actions only while the adapter reports the door as locked.
 */
using DalneRia.Core;

namespace DalneRia.UI
{
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Door")]
	public class UIDoor : UIObject
	{
		#region Fields

		public GameObject doorParent;

		private DoorAdapter _adapter;

		private DalneRiaUIManager _ui;

		private ShowTooltip _showTooltip;

		#endregion

		#region Properties

		public bool IsLocked
		{
			get { return _adapter.IsLocked; }
		}

		public override bool Enabled
		{
			get { return base.Enabled; }
			set
			{
				// Turning the door on or off also turns its tooltip component on or off.
				ShowTooltipComponent.enabled = value;
				base.Enabled = value;
			}
		}

		private ShowTooltip ShowTooltipComponent
		{
			get
			{
				// Looks up the ShowTooltip component on every access, adding one if there is none,
				// instead of trusting the cached field.
				_showTooltip = GetComponent<ShowTooltip>() ?? gameObject.AddComponent<ShowTooltip>();
				return _showTooltip;
			}
		}

		public string PartName
		{
			get { return _adapter.PartName; }
		}

		#endregion

		#region Methods

		protected DoorAdapter InstantiateAdapter()
		{
			return new DoorAdapter();
		}

		#region Unity callbacks

		protected override void Awake()
		{
			base.Awake();
			_showTooltip = GetComponent<ShowTooltip>() ?? gameObject.AddComponent<ShowTooltip>();
			_showTooltip.MouseEvents = MouseEvents;
			// The adapter only exists after Awake, so IsLocked, PartName and SetOpen all need
			// Awake to have run first.
			_adapter = InstantiateAdapter();
			_adapter.Initialize();
		}

		#endregion

		#region MonoBehaviour

		protected override void Start()
		{
			base.Start();
			_ui = DalneRiaUIManager.Instance;
		}
	
		#endregion

		#region UIObject

		protected override void OnMouseDown(MouseEventSource.MouseButton button)
		{
			if ( button == MouseEventSource.MouseButton.Left )
			{
				// A left click on an unlocked door does nothing here.
				if (_adapter.IsLocked)
				{
					_showTooltip.ShowNow();
					_ui.Tooltip.Adapter = _adapter;
					_ui.Tooltip.OpenActions();
				}
			}
		}

		protected override void OnHoverStarted()
		{
			// The tooltip is only pointed at this adapter when no tooltip is showing, so hovering
			// does not replace the adapter behind a tooltip that is already open.
			if ( !CALRILIO.TooltipManager.Instance.Tooltip.IsVisible )
			{
				_ui.Tooltip.Adapter = _adapter;
			}
			base.OnHoverStarted();
		}

		#endregion

		public void SetOpen(bool open)
		{
			_adapter.SetOpen(open);
		}

		#endregion
	}
}
