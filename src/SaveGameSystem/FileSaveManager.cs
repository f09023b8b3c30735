using System.IO;
using UnityEngine;

namespace SaveGameSystem
{
	///<summary>
	///Keeps each slot's save in a file of its own under the player's data folder (Application.persistentDataPath/Saves).
	///</summary>
	public class FileSaveManager : ISaveManager
	{
		private readonly ISaveWriter _reader;

		///<summary>
		///The reader gives the headers of the saved slots.
		///</summary>
		public FileSaveManager(ISaveWriter reader)
		{
			_reader = reader;
		}

		private static string SlotPath(int slot)
		{
			return Path.Combine(Path.Combine(Application.persistentDataPath, "Saves"), "Slot" + slot + ".sav");
		}

		///<inheritdoc/>
		public Stream GetSaveStream(int slot)
		{
			string path = SlotPath(slot);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			return File.Create(path);
		}

		///<inheritdoc/>
		public Stream GetLoadStream(int slot)
		{
			return File.OpenRead(SlotPath(slot));
		}

		///<summary>
		///Null for a slot with no save.
		///</summary>
		public SaveHeader GetHeader(int slot)
		{
			if(!File.Exists(SlotPath(slot)))
				return null;

			using(Stream stream = GetLoadStream(slot))
			{
				return _reader.ReadSave(stream).Header;
			}
		}
	}
}
