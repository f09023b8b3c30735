using DalneRia.Core;
using NGUI.Extensions;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DalneRia.UI
{
    /// <summary>
    ///   A UI element resposible for displaying dialogue with the 
    ///   customer.
    /// </summary>
    public class DialogueWindow : MonoBehaviour
    {
        #region Editor fields

        /// <summary>
        ///   The default message the customer talks about the situation
        /// </summary>
        private const string MainInfoKey = "REPEAT_MISSION_INFO";

        /// <summary>
        ///   A message asking for more information about the situation
        /// </summary>
        private const string MoreInfoKey = "MORE_INFO";
        
        /// <summary>
        ///   A message for closing the customer dialogue
        /// </summary>
        private const string CloseDialogueKey = "CLOSE";
            
        /// <summary>
        ///   The label displaying the customer name
        /// </summary>
        public UILabel customerNameLabel;

        /// <summary>
        ///   The label displaying the main customer dialogue
        /// </summary>
        public LocalizedLabel customerLabel;

        /// <summary>
        ///   Button for repeating the main mission info
        /// </summary>
        public UIButton mainInfoButton;

        /// <summary>
        ///   Button for asking for more information
        /// </summary>
        public UIButton moreInfoButton;

        /// <summary>
        ///   Button for showing the closing the dialogue and returning back
        /// </summary>
        public UIButton closeButton;

        /// <summary>
        ///   The sheet from which to take the main breakdown dialogue
        /// </summary>
        public LocalizationSheets.Sheet mainBreakdownDialogueSheet = LocalizationSheets.Sheet.Dialogue;

        /// <summary>
        ///   The sheet from which to take the secondary breakdown dialogue
        /// </summary>
        public LocalizationSheets.Sheet secondaryBreakdownDialogueSheet = LocalizationSheets.Sheet.SecondaryDialogue;

        /// <summary>
        ///   The sheet to fetch the random messages from
        /// </summary>
        public LocalizationSheets.Sheet randomDialogueSheet = LocalizationSheets.Sheet.RandomDialogue;

        #endregion

        /// <summary>
        ///   Label displayed on the main info button.
        /// </summary>
        private LocalizedLabel _mainInfoLabel;

        /// <summary>
        ///   Label displayed on the more info button.
        /// </summary>
        private LocalizedLabel _moreInfoLabel;

        /// <summary>
        ///   Label displayed on the close button.
        /// </summary>
        private LocalizedLabel _closeLabel;

        /// <summary>
        ///   An array of all objects that should be active during
        ///   the default mode
        /// </summary>
        private GameObject[] _defaultModeObjects;

        /// <summary>
        ///   List of random dialogue
        /// </summary>
        private string[] _randomDialogue;

        /// <summary>
        ///   List of secondary breakdown dialogue
        /// </summary>
        private string[] _secondaryDialogue;

        /// <summary>
        ///   Get a reference to the current vehicle
        /// </summary>
        /// <value>The current vehicle</value>
        private AccidentVehicle Vehicle
        {
            get
            {
                // A missing vehicle is logged but null is still returned, so callers fail at their
                // own member access.
                if (AccidentVehicle.Current == null)
                    Debug.LogError("Could not locate AccidentVehicle", this);

                return AccidentVehicle.Current;
            }
        }

        /// <summary>
        ///   The customer.
        /// </summary>
        private Customer Customer
        {
            get
            {
                // A missing customer is logged but null is still returned, so callers must
                // tolerate null.
                if (MonoSingleton<MissionActorManager>.Instance.Customer == null)
                    Debug.LogError("Could not locate customer");
                
                return MonoSingleton<MissionActorManager>.Instance.Customer;
            }
        }

        /// <summary>
        ///   Initialize the dialogue window
        /// </summary>
        protected virtual void Awake()
        {
            //Check that everything is serialized properly
            CheckEditorFields();
        }

        protected virtual void OnEnable()
        {
            // The secondary lists must exist before default mode starts. Without a main breakdown,
            // default mode picks from them immediately.
            InitSecondaryDialogue();
            // This runs on every enable, so the achievement call, button wiring and customer line
            // repeat each time the window opens.
            InitDefaultMode();
        }

        protected virtual void OnDisable()
        {
            // Disabling removes the handlers that OnEnable adds, which keeps clicks from being
            // handled more than once after reopening.
            UnregisterEventHandlers();
        }

        /// <summary>
        ///   Unregisters all event handlers
        /// </summary>
        private void UnregisterEventHandlers()
        {
            UnregisterDefaultEvents();
        }

        #region Event handlers
        private void RegisterDefaultEvents()
        {
            EventDelegate.Add(mainInfoButton.onClick, MainInfoClicked);
            EventDelegate.Add(moreInfoButton.onClick, MoreInfoClicked);
            EventDelegate.Add(closeButton.onClick, CloseButtonClicked);
        }

        private void UnregisterDefaultEvents()
        {
            EventDelegate.Remove(mainInfoButton.onClick, MainInfoClicked);
            EventDelegate.Remove(moreInfoButton.onClick, MoreInfoClicked);
            EventDelegate.Remove(closeButton.onClick, CloseButtonClicked);
        }

        /// <summary>
        ///   Event handler when main info button is pressed.
        /// </summary>
        private void MainInfoClicked()
        {
            GetMainBreakdownResponse(customerLabel);
        }

        /// <summary>
        ///   Event handler when more info button is pressed
        /// </summary>
        private void MoreInfoClicked()
        {
            GetRandomSecondaryResponse(customerLabel);
        }

        /// <summary>
        ///   Event handler when close button is pressed
        /// </summary>
        private void CloseButtonClicked()
        {
            DalneRiaUIManager.Instance.OpenPreviousView();
        }
        #endregion

        /// <summary>
        ///   A debug check that everything is serialized properly.
        ///   Creates grouped arrays for ease of modifying
        /// </summary>
        private void CheckEditorFields()
        {
            // Missing fields are only logged. The lines below still dereference every field.
            if (!Toolkit.AreAllAttributesNotNull(
                customerLabel,
                customerNameLabel,
                mainInfoButton,
                moreInfoButton,
                closeButton))
                Debug.LogError("Missing some required fields.", this);

            // Create grouped arrays for ease of modifying
            _defaultModeObjects = new[]
                {
                   customerLabel.gameObject, 
                   customerNameLabel.gameObject, 
                   moreInfoButton.gameObject, 
                   closeButton.gameObject
                };

            // Get localized label components from buttons
            _mainInfoLabel = GetLabelComponent(mainInfoButton.gameObject);
            // These labels are looked up once in Awake, so replacing the button children later
            // goes unnoticed.
            _moreInfoLabel = GetLabelComponent(moreInfoButton.gameObject);
            _closeLabel = GetLabelComponent(closeButton.gameObject);
        }

        /// <summary>
        ///   Initializes secondary dialogue
        /// </summary>
        private void InitSecondaryDialogue()
        {
            // Initialize random dialogue list
            _randomDialogue = Language.GetKeysBeginningWith(
                Customer.RandomDialogueKey,
                LocalizationSheets.Get(randomDialogueSheet)).ToArray();

            // Initialize secondary breakdown dialogue list
            _secondaryDialogue = Vehicle
                .MinorBreakdowns
                .Select(breakdown => GetResponseKey(breakdown.DialogueKey))
                .ToArray();
        }

        /// <summary>
        ///   Gets the label component of the specified button (if any).
        /// </summary>
        /// <returns>The label.</returns>
        private LocalizedLabel GetLabelComponent(GameObject go)
        {
            // Get label component
            var label = go.GetComponentInChildren<LocalizedLabel>();

            if (label == null)
                Debug.LogError("No label component found in children", go);

            return label;
        }

        # region Default mode
        /// <summary>
        ///   Initialize default mode
        /// </summary>
        private void InitDefaultMode()
        {
            // Steamworks only
            if (Steamworks.SteamInterface != null)
            {
                // This only runs when the Steam interface exists, and stats are stored straight
                // away so the achievement is kept.
                Steamworks.SteamInterface.Stats.SetAchievement("ACH_CUSTOMER_TALK");
                Steamworks.SteamInterface.Stats.StoreStats();
            }

            // Setup
            SetAllActive(_defaultModeObjects, true);
            // Registration happens on every enable and is balanced by the unregistration in
            // OnDisable.
            RegisterDefaultEvents();
            SetDefaultSelectionLabels();
            GetRandomName(customerNameLabel);
            // This sets the label before the player taps anything and also makes the customer
            // talk.
            GetMainBreakdownResponse(customerLabel);
        }

        /// <summary>
        ///   Initiates confirm mode.
        ///   Deactivates all objects, unregisters default events
        /// </summary>
        private void InitConfirmMode()
        {
            SetAllActive(_defaultModeObjects, false);
            UnregisterDefaultEvents();
        }
        #endregion

        /// <summary>
        ///   Sets the selection labels with generic text
        /// </summary>
        private void SetDefaultSelectionLabels()
        {
            // These are localization keys, not display text. LocalizedLabel resolves them against
            // each label's own sheet.
            _mainInfoLabel.Text = MainInfoKey;
            _moreInfoLabel.Text = MoreInfoKey;
            _closeLabel.Text = CloseDialogueKey;
        }

        /// <summary>
        ///   Gets the formatted response key from the given breakdown subkey
        /// </summary>
        /// <returns>The formatted key</returns>
        private string GetResponseKey(string subKey)
        {
            // For example, a customer key of "C" and a subkey of "MIRROR" give "C_MIRROR".
            return Customer.DialogueKey + "_" + subKey;
        }

        /// <summary>
        ///   Gets a random response for the specified error
        /// </summary>
        private void GetMainBreakdownResponse(LocalizedLabel label)
        {
            // Without a main breakdown the customer falls back to a random secondary line, which
            // calls Talk itself.
            if (Vehicle.MainBreakdown != null)
            {
                // The sheet is set before Text, because the Text setter localizes immediately
                // using the current sheet.
                label.localizationSheet = mainBreakdownDialogueSheet;

                // Once the main breakdown is fixed, the customer says the "_RESOLVED" line rather
                // than describing the fault.
                if (Vehicle.MainBreakdown.IsFixed)
                    label.Text = Customer.DialogueKey + "_RESOLVED";
                else
                    label.Text = GetResponseKey(Vehicle.MainBreakdown.DialogueKey);

                Customer.Talk();
            }
            else
                GetRandomSecondaryResponse(label);
        }

        /// <summary>
        ///   Gets the customer name
        /// </summary>
        private void GetRandomName(UILabel label)
        {
            label.text = Customer.Name;
        }

        /// <summary>
        ///   Gets a random secondary response from the customer
        /// </summary>
        private void GetRandomSecondaryResponse(LocalizedLabel label)
        {
            // Calculate total dialogue size (both random and secondary breakdown dialogue)
            var numDialogue = _randomDialogue.Length + _secondaryDialogue.Length;

            // Pick a random dialogue index
            var randomPick = Random.Range(0, numDialogue);

            // One index spans both lists. With 3 random lines and 2 secondary lines, a pick of 0–2
            // is a random line and 3–4 maps to secondary entries 0–1.
            if (randomPick < _randomDialogue.Length)
            {
                // The sheet is assigned before Text so the key is localized against the matching
                // sheet.
                label.localizationSheet = randomDialogueSheet;
                label.Text = _randomDialogue[randomPick];
            }
            else
            {
                label.localizationSheet = secondaryBreakdownDialogueSheet;
                // The offset removes the random-list length, so secondary indices start from 0.
                label.Text = _secondaryDialogue[randomPick - _randomDialogue.Length];
            }

            Customer.Talk();
        }

        /// <summary>
        /// Iterates through an enumerable and calls SetActive on it
        /// </summary>
        /// <param name="objects">List of objects</param>
        /// <param name="status">Boolean status of objects</param>
        private static void SetAllActive(IEnumerable<GameObject> objects, bool status)
        {
            foreach (var ob in objects)
                ob.SetActive(status);
        }
    }
}
