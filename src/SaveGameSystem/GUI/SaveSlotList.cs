using System;
using System.Collections.Generic;
using UnityEngine;

namespace SaveGameSystem.GUI
{
	/// <summary>
	/// The save slots of the save and load menus, each showing the header of its save. A click on a
	/// slot selects it; nothing is selected when the list is shown.
	/// </summary>
	public class SaveSlotList : MonoBehaviour
	{
		public GameObject itemPrefab;
		public int slotCount = 5;

		public event Action<int> SlotSelected;

		readonly List<SaveSlotItem> _items = new List<SaveSlotItem>();
		int _selectedSlot = -1;

		/// <summary>
		/// The selected slot, negative when none is.
		/// </summary>
		public int SelectedSlot
		{
			get { return _selectedSlot; }
		}

		public SaveSlotItem SelectedItem
		{
			get { return _selectedSlot < 0 ? null : _items[_selectedSlot]; }
		}

		/// <summary>
		/// Whether the selected slot holds a save.
		/// </summary>
		public bool SlotContainsSave()
		{
			return _selectedSlot >= 0 && _items[_selectedSlot].Header != null;
		}

		public void RefreshList()
		{
			foreach(SaveSlotItem item in _items)
			{
				item.Show(SaveSystem.GetHeader(item.Slot));
			}
		}

		public void Select(int slot)
		{
			_selectedSlot = slot;

			if(SlotSelected != null)
			{
				SlotSelected(slot);
			}
		}

		void Awake()
		{
			for(int slot = 0; slot < slotCount; slot++)
			{
				GameObject go = Instantiate(itemPrefab) as GameObject;
				go.name = "Slot" + (slot + 1);
				go.transform.parent = transform;
				go.transform.localScale = Vector3.one;

				SaveSlotItem item = go.GetComponent<SaveSlotItem>();
				item.Init(this, slot);
				_items.Add(item);
			}

			UIGrid grid = GetComponent<UIGrid>();
			if(grid != null)
			{
				grid.Reposition();
			}
		}

		void OnEnable()
		{
			_selectedSlot = -1;
			RefreshList();
		}
	}
}
