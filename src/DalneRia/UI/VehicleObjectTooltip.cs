namespace DalneRia.UI
{
    /// <summary>
    /// The tooltip of the vehicle parts. It shows the name and properties of the adapter it
    /// holds; OpenActions adds the adapter's doable actions and locks it: it then stays where it
    /// is, open, until Unlock, so that an action can be picked. After an action the list is made
    /// again; when the part becomes inaccessible the tooltip closes.
    /// </summary>
    public class VehicleObjectTooltip : Tooltip
    {
        public LocalizedLabel nameLabel;
        public PropertyTable propertyTable;
        public ActionMenu actionMenu;

        private VehicleObjectAdapter _adapter;
        private bool _locked;

        public VehicleObjectAdapter Adapter
        {
            get { return _adapter; }
            set
            {
                if (_adapter == value)
                {
                    return;
                }

                if (_adapter != null)
                {
                    _adapter.BecameInaccessible -= OnBecameInaccessible;
                    _adapter.ActionSelector = null;
                    _adapter.PropertyDisplay = null;
                }

                _adapter = value;
                _adapter.BecameInaccessible += OnBecameInaccessible;
                _adapter.NameDisplay = nameLabel;
                _adapter.PropertyDisplay = propertyTable;
            }
        }

        /// <summary>
        /// The content is the adapter's; the text a ShowTooltip passes is not used.
        /// </summary>
        public override string Text
        {
            set { }
        }

        public void OpenActions()
        {
            _locked = true;
            _adapter.ActionSelector = actionMenu;
        }

        public void Unlock()
        {
            _locked = false;
        }

        /// <summary>
        /// Ignored while locked; otherwise the actions are closed with the tooltip.
        /// </summary>
        public override void Hide()
        {
            if (_locked)
            {
                return;
            }

            if (_adapter != null)
            {
                _adapter.ActionSelector = null;
            }
            base.Hide();
        }

        /// <summary>
        /// A locked tooltip stays put, so the pointer can reach its actions.
        /// </summary>
        protected override void Update()
        {
            if (!_locked)
            {
                base.Update();
            }
        }

        private void Awake()
        {
            actionMenu.ActionTriggered += OnActionTriggered;
        }

        /// <summary>
        /// The tooltip is in the scene active, so that its displays wake; it then hides until used.
        /// </summary>
        private void Start()
        {
            Hide();
        }

        private void OnDestroy()
        {
            actionMenu.ActionTriggered -= OnActionTriggered;
        }

        private void OnActionTriggered()
        {
            _adapter.UpdateActions();
        }

        private void OnBecameInaccessible()
        {
            Unlock();
            Hide();
        }
    }
}
