using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace SaveGameSystem
{
	///<summary>
	///Records the statics of the registered types, the objects added to the save and every object they reach: each object once, with an ID and its type, and its fields by name as values or as references to other objects, so shared references and cycles survive.
	///</summary>
	public class SaveDataCreator : ISaveDataCreator
	{
		private readonly List<Type> _statics = new List<Type>();
		private readonly List<object> _objects = new List<object>();

		private Dictionary<object, int> _ids;
		private Queue<object> _pending;

		///<inheritdoc/>
		public void AddStaticsToSave(Type type)
		{
			if(!_statics.Contains(type))
				_statics.Add(type);
		}

		///<inheritdoc/>
		public void AddObjectToSave(object obj)
		{
			if(!_objects.Contains(obj))
				_objects.Add(obj);
		}

		///<inheritdoc/>
		public void RemoveStaticsFromSave(Type type)
		{
			_statics.Remove(type);
		}

		///<inheritdoc/>
		public void RemoveObjectFromSave(object obj)
		{
			_objects.Remove(obj);
		}

		///<inheritdoc/>
		public void ClearObjects()
		{
			_objects.Clear();
		}

		///<inheritdoc/>
		public void ClearStatics()
		{
			_statics.Clear();
		}

		///<inheritdoc/>
		public void CreateData(SaveGame save)
		{
			_ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
			_pending = new Queue<object>();

			foreach(Type type in _statics)
			{
				SavedObject statics = new SavedObject(-1, type.AssemblyQualifiedName);
				foreach(KeyValuePair<string, FieldInfo> field in SaveFields.StaticFields(type))
					statics.Fields[field.Key] = ToSaved(field.Value.GetValue(null));
				save.Statics.Add(statics);
			}

			foreach(object obj in _objects)
				ToSaved(obj);

			while(_pending.Count > 0)
			{
				object obj = _pending.Dequeue();
				save.Objects.Add(Save(obj, _ids[obj]));
			}
		}

		private SavedObject Save(object obj, int id)
		{
			SavedObject saved = new SavedObject(id, obj.GetType().AssemblyQualifiedName);
			IEnumerable items = Items(obj);
			if(items != null)
			{
				saved.Items = new List<object>();
				foreach(object item in items)
					saved.Items.Add(ToSaved(item));
			}
			else
			{
				foreach(KeyValuePair<string, FieldInfo> field in SaveFields.InstanceFields(obj.GetType()))
					saved.Fields[field.Key] = ToSaved(field.Value.GetValue(obj));
			}
			return saved;
		}

		///<summary>
		///Arrays, lists and queues are saved as their items, dictionaries as their keys and values by turns; other objects by their fields (null).
		///</summary>
		internal static IEnumerable Items(object obj)
		{
			IDictionary dictionary = obj as IDictionary;
			if(dictionary != null)
			{
				List<object> pairs = new List<object>();
				foreach(DictionaryEntry entry in dictionary)
				{
					pairs.Add(entry.Key);
					pairs.Add(entry.Value);
				}
				return pairs;
			}
			if(obj is IList || IsQueue(obj.GetType()))
				return (IEnumerable)obj;
			return null;
		}

		internal static bool IsQueue(Type type)
		{
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Queue<>);
		}

		///<summary>
		///A value as the save holds it: null, a primitive (an enum as its number), a string, a struct by its fields, or a reference to an object saved once.
		///</summary>
		private object ToSaved(object value)
		{
			if(value == null || !SaveFields.IsData(value.GetType()))
				return null;

			Type type = value.GetType();
			if(type.IsEnum)
				return Convert.ChangeType(value, Enum.GetUnderlyingType(type));
			if(type.IsPrimitive || value is string || value is decimal)
				return value;
			if(type.IsValueType)
			{
				SavedObject saved = new SavedObject(-1, type.AssemblyQualifiedName);
				foreach(KeyValuePair<string, FieldInfo> field in SaveFields.InstanceFields(type))
					saved.Fields[field.Key] = ToSaved(field.Value.GetValue(value));
				return saved;
			}

			int id;
			if(!_ids.TryGetValue(value, out id))
			{
				id = _ids.Count;
				_ids[value] = id;
				_pending.Enqueue(value);
			}
			return new SavedReference(id);
		}
	}
}
