/*
 * Maps numbered save slots to their save stream, load stream and header.
 */
using System.IO;

namespace SaveGameSystem
{
	public interface ISaveManager
	{
		Stream GetSaveStream(int slot);

		Stream GetLoadStream(int slot);

		SaveHeader GetHeader(int slot);
	}
}
