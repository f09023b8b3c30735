/*
 * Restores game state from a SaveGame, with a setting that switches exceptions on or off.
 */
namespace SaveGameSystem
{
	public interface ISaveDataRestorer
	{
		bool ExceptionsEnabled { get; set; }

		void RestoreSave(SaveGame save);
	}
}
