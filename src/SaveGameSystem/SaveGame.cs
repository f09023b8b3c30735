using System.Collections.Generic;

namespace SaveGameSystem
{
	///<summary>
	///A saved game: its header, the statics of the registered types and every object they reach, each object kept once with an ID and its type.
	///</summary>
	public class SaveGame
	{
		public SaveGame(SaveHeader header)
		{
			Header = header;
			Statics = new List<SavedObject>();
			Objects = new List<SavedObject>();
		}

		public SaveHeader Header
		{
			get;
			private set;
		}

		///<summary>
		///The static fields of each registered type, one entry a type (ID -1).
		///</summary>
		public List<SavedObject> Statics
		{
			get;
			private set;
		}

		///<summary>
		///The objects, referred to by their IDs.
		///</summary>
		public List<SavedObject> Objects
		{
			get;
			private set;
		}
	}

	///<summary>
	///An object, a struct value or a type's statics: its fields by name, or the items of an array or collection. A field or item holds null, a primitive, a string, a <see cref="SavedReference"/> or a struct as a SavedObject.
	///</summary>
	public class SavedObject
	{
		public SavedObject(int id, string typeName)
		{
			Id = id;
			TypeName = typeName;
			Fields = new Dictionary<string, object>();
		}

		public int Id
		{
			get;
			private set;
		}

		public string TypeName
		{
			get;
			private set;
		}

		public Dictionary<string, object> Fields
		{
			get;
			private set;
		}

		///<summary>
		///The items of an array or collection (a dictionary's keys and values by turns), else null.
		///</summary>
		public List<object> Items
		{
			get;
			set;
		}
	}

	///<summary>
	///A reference to a saved object by its ID.
	///</summary>
	public class SavedReference
	{
		public SavedReference(int id)
		{
			Id = id;
		}

		public int Id
		{
			get;
			private set;
		}
	}
}
