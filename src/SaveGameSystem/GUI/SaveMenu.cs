/*
 * Manages one shared save menu built from a Resources prefab. Open instantiates the prefab on
 * first use and reuses that instance afterwards, moves it under the given parent and shows it.
 * Close only deactivates the menu. The static Opened and Closed events and the IsOpen flag let
 * other code react. Picking a slot clears and focuses the name field, and Save writes to that
 * slot, asking for confirmation first when the slot already holds a save.
 */
using UnityEngine;
using System;

namespace SaveGameSystem.GUI
{
	public class SaveMenu : MonoBehaviour 
	{
		const string PrefabPath = "Prefabs/GUI/SaveMenu";

		public UIButton saveButton;
		public UIButton cancelButton;
		public int characterLimit = 30;
		public static event Action<SaveMenu> Opened;
		public static event Action<SaveMenu> Closed;
		
		SaveSlotList _slotList;
		UIInput _nameInput;
		/// <summary>
		/// -1 means no slot is chosen. OnEnable resets it on every show, and OnSaveClicked reads it
		/// again from the list.
		/// </summary>
		int _selectedSlot = -1;
		
		static SaveMenu _current;
		static GameObject _prefab;

		public static bool IsOpen = false;
		
		/// <summary>
		/// The prefab is loaded once and cached. A failed load is logged, returns null and is tried
		/// again on the next access.
		/// </summary>
		static GameObject MenuPrefab
		{
			get
			{
				if(_prefab == null)
				{
					_prefab = Resources.Load<GameObject>(PrefabPath);
					
					if(_prefab == null)
					{
						Debug.LogError("Could not load prefab " + PrefabPath);
					}
				}
				
				return _prefab;
			}
		}
		
		/// Creates a new menu if one doesn't already exist
		/// @param parent Parent object. Use this to dictate where the menu is located on the UI
		/// @return Menu object
		public static SaveMenu Open(Transform parent)
		{
			// Only the first call instantiates the prefab; later calls reuse the same object even
			// after Close has deactivated it.
			if(_current == null)
			{
				GameObject go = Instantiate(MenuPrefab) as GameObject;
				
				if(go == null)
				{
					Debug.LogError("Failed to instantiate prefab");
					return null;
				}
				
				_current = go.GetComponentInChildren<SaveMenu>();
			}
			
			IsOpen = true;
			Reparent(_current.transform, parent);
			_current.gameObject.SetActive(true);
			
			if(Opened != null)
			{
				Opened(_current);
			}
			
			return _current;
		}
		
		/// Closes the menu (Only happens once)
		public static void Close()
		{
			if(_current != null)
			{
				IsOpen = false;
				_current.gameObject.SetActive(false);
				
				if(Closed != null)
				{
					Closed(_current);
				}
			}
		}
		
		/// <summary>
		/// A menu already placed in a scene becomes the shared instance if none exists yet, so Open
		/// reuses it instead of loading the prefab.
		/// </summary>
		protected virtual void Awake()
		{
			if(_current == null)
			{
				_current = this;
			}
			
			FindRequiredComponents();
			RegisterEventHandlers();
		}
		
		protected virtual void OnDestroy()
		{
			if(_current == this)
			{
				_current = null;
			}
			
			UnregisterEventHandlers();
		}
		
		/// <summary>
		/// Each reopen clears the typed name and the chosen slot, because Close only deactivates
		/// the object.
		/// </summary>
		protected virtual void OnEnable()
		{
			_selectedSlot = -1;
			_nameInput.value = string.Empty;
		}
		
		protected virtual void Update()
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				Close();
			}
		}
		
		void UnregisterEventHandlers()
		{
			EventDelegate.Remove(saveButton.onClick, OnSaveClicked);
			EventDelegate.Remove(cancelButton.onClick, OnCancelClicked);
			_slotList.SlotSelected -= OnSlotSelected;
		}
		
		void RegisterEventHandlers()
		{
			EventDelegate.Add(saveButton.onClick, OnSaveClicked);
			EventDelegate.Add(cancelButton.onClick, OnCancelClicked);
			_slotList.SlotSelected += OnSlotSelected;
		}
		
		void OnCancelClicked()
		{
			Close();
		}
		
		void OnSaveClicked()
		{
			_selectedSlot = _slotList.SelectedSlot;
			
			if(_selectedSlot < 0)
			{
				Debug.Log("No slot selected");
				return;
			}
			
			// Overwriting an existing save goes through a dialogue whose answer arrives as
			// DoSave's argument; an empty slot is saved directly with true.
			if(_slotList.SlotContainsSave())
			{
                string sheet = LocalizationSheets.Get(LocalizationSheets.Sheet.PopUpTexts);
				PromptHolder.CreateDialogue
				(
					Language.Get("PROMPT_ATTENTION", sheet), 
					Language.Get("REPLACE_SAVE"), 
					DoSave
				);
			}
			else
			{
				DoSave(true);
			}
		}

		void DoSave(bool state)
		{
			if(!state)
			{
				return;
			}
			
			SaveSystem.SaveGameToSlot(_selectedSlot, _nameInput.value);
			_slotList.RefreshList();
		}
		
		void OnSlotSelected(int slot)
		{
			_nameInput.value = string.Empty;
			_nameInput.label = _slotList.SelectedItem.nameLabel;
			_nameInput.characterLimit = characterLimit;
			_nameInput.isSelected = true;
		}

		void FindRequiredComponents()
		{
			if(!Toolkit.AreAllAttributesNotNull(saveButton, cancelButton))
			{
				Debug.LogError("Missing some editor fields", this);
			}
			
			_slotList = GetComponentInChildren<SaveSlotList>();
			
			if(_slotList == null)
			{
				Debug.LogError("Could not locate slot list in children", this);
			}
			
			_nameInput = GetComponentInChildren<UIInput>();
			
			if(_nameInput == null)
			{
				Debug.LogError("Could not locate input for name", this);
			}
		}
		
		/// <summary>
		/// Setting transform.parent keeps the world transform and so changes the local values.
		/// Saving and restoring them keeps the prefab's layout under the new parent.
		/// </summary>
		static void Reparent(Transform target, Transform parent)
		{
			Vector3 localPosition = target.localPosition;
			Vector3 scale = target.localScale;
			Quaternion rotation = target.localRotation;
			
			target.parent = parent;
			
			target.localScale = scale;
			target.localRotation = rotation;
			target.localPosition = localPosition;
		}
	}
}
