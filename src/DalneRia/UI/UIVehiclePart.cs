/*
 * Base component that turns a vehicle part in the scene into a clickable object with a tooltip. In
 * Awake each subclass supplies its adapter through InstantiateAdapter, and the adapter is then
 * initialized. Start caches the shared UI manager. Hovering points the tooltip at this part's
 * adapter unless a tooltip is already visible. A left click shows the tooltip at once and opens
 * its actions.
 */
namespace DalneRia.UI
{
	using CALRILIO;

	/// <summary>
	/// This class is the basis for all vehicle parts to be made interactable
	/// </summary>
	public abstract class UIVehiclePart : UIObject
	{
		#region Fields

		private VehicleObjectAdapter _adapter;
		
		private DalneRiaUIManager _ui;

		private ShowTooltip _showTooltip;

		#endregion

		#region Properties

		public override bool Enabled
		{
			get { return base.Enabled; }
			set
			{
				// Turning the part on or off also turns its tooltip component on or off.
				ShowTooltipComponent.enabled = value;
				base.Enabled = value;
			}
		}

		public string PartName
		{
			get { return _adapter.PartName; }
		}

		private ShowTooltip ShowTooltipComponent
		{
			get
			{
				_showTooltip = GetComponent<ShowTooltip>() ?? gameObject.AddComponent<ShowTooltip>();
				return _showTooltip;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Called once from Awake, before Initialize, so subclasses can read their inspector fields
		/// here but nothing that is set up in Start.
		/// </summary>
		protected abstract VehicleObjectAdapter InstantiateAdapter();

		#region Unity callbacks

		protected override void Awake()
		{
			base.Awake();
			_showTooltip = GetComponent<ShowTooltip>() ?? gameObject.AddComponent<ShowTooltip>();
			_showTooltip.MouseEvents = MouseEvents;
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
				// The adapter is set before OpenActions, so the actions opened belong to this
				// part.
				_showTooltip.ShowNow();
				_ui.Tooltip.Adapter = _adapter;
				_ui.Tooltip.OpenActions();
			}
		}

		protected override void OnHoverStarted()
		{
			if ( !CALRILIO.TooltipManager.Instance.Tooltip.IsVisible )
			{
				_ui.Tooltip.Adapter = _adapter;
			}
			base.OnHoverStarted();
		}

		#endregion

		#endregion
	}
}
