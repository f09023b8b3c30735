/*
 * Collects the types whose static members are saved and the objects to save, with matching remove
 * and clear calls, then writes all of them into a SaveGame through CreateData.
 */
using System;

namespace SaveGameSystem
{
	public interface ISaveDataCreator
	{
		void AddStaticsToSave(Type type);

		void AddObjectToSave(object obj);

		void RemoveStaticsFromSave(Type type);

		void RemoveObjectFromSave(object obj);
		
		void ClearObjects();

		void ClearStatics();

		void CreateData(SaveGame save);
	}
}
