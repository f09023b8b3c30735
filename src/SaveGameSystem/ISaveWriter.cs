/*
 * Converts a SaveGame to and from a stream, reading and writing.
 */
using System.IO;

namespace SaveGameSystem
{
	public interface ISaveWriter
	{
		SaveGame ReadSave(Stream stream);

		void WriteSave(SaveGame save, Stream stream);
	}
}
