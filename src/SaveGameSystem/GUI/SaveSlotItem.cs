using UnityEngine;

namespace SaveGameSystem.GUI
{
	/// <summary>
	/// One slot of a SaveSlotList: the name and time of its save, both empty for an empty slot. A
	/// click selects the slot.
	/// </summary>
	public class SaveSlotItem : MonoBehaviour
	{
		const string TimeFormat = "yyyy-MM-dd HH:mm";

		public UILabel nameLabel;
		public UILabel timeLabel;

		SaveSlotList _list;
		int _slot;
		SaveHeader _header;

		public int Slot
		{
			get { return _slot; }
		}

		/// <summary>
		/// The header of the slot's save, null when the slot is empty.
		/// </summary>
		public SaveHeader Header
		{
			get { return _header; }
		}

		public void Init(SaveSlotList list, int slot)
		{
			_list = list;
			_slot = slot;
		}

		public void Show(SaveHeader header)
		{
			_header = header;
			nameLabel.text = header == null ? string.Empty : header.Description;
			timeLabel.text = header == null ? string.Empty : header.Time.ToString(TimeFormat, System.Globalization.CultureInfo.InvariantCulture);
		}

		void OnClick()
		{
			_list.Select(_slot);
		}
	}
}
