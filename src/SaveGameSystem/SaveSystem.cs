using System;
using System.IO;

namespace SaveGameSystem
{
	/// <summary>
	/// The save system's entry point. Classes whose static fields belong in a save register
	/// themselves here, from their static constructors; a save holds those statics and every
	/// object they reach.
	/// </summary>
	public static class SaveSystem
	{
		private static readonly ISaveDataCreator _creator = new SaveDataCreator();
		private static readonly ISaveDataRestorer _restorer = new SaveDataRestorer();
		private static readonly IHeaderFactory _headerFactory = new HeaderFactory();
		private static readonly ChainedSaveWriter _writer = new ChainedSaveWriter();
		private static readonly ISaveManager _manager = new FileSaveManager(_writer);

		static SaveSystem()
		{
			_writer.AddWriter(new BinarySaveWriter());
		}

		public static void RegisterStaticsForSaving(Type type)
		{
			_creator.AddStaticsToSave(type);
		}

		/// <summary>
		/// Saves the registered statics, and what they reach, into the slot under the description.
		/// </summary>
		public static void SaveGameToSlot(int slot, string description)
		{
			SaveGame save = new SaveGame(_headerFactory.GetHeaderInstance(description));
			_creator.CreateData(save);
			using (Stream stream = _manager.GetSaveStream(slot))
			{
				_writer.WriteSave(save, stream);
			}
		}

		/// <summary>
		/// Replaces the saved statics with the slot's.
		/// </summary>
		public static void LoadGameFromSlot(int slot)
		{
			SaveGame save;
			using (Stream stream = _manager.GetLoadStream(slot))
			{
				save = _writer.ReadSave(stream);
			}
			_restorer.RestoreSave(save);
		}

		/// <summary>
		/// The header of the slot's save, or null when the slot is empty.
		/// </summary>
		public static SaveHeader GetHeader(int slot)
		{
			return _manager.GetHeader(slot);
		}
	}
}
