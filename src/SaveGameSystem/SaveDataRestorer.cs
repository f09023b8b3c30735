/*
 * Restores in three passes that must stay in this order. First it creates every object and maps it
 * by ID, then it fills fields and items, then it sets statics. Creating everything first lets
 * FromSaved resolve any SavedReference from _objects, including forward and cyclic ones. An object
 * whose type or constructor cannot be used stays out of the map, so references to it later fail as
 * ObjectNotFoundException. Nested SavedObjects are built fresh by value, not looked up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace SaveGameSystem
{
	///<summary>
	///Rebuilds a save: every object through its parameterless constructor (non-public ones too), then their fields and items, then the statics of the saved types. A problem raises the matching SaveLoadException, or, with ExceptionsEnabled off, is logged and skipped.
	///</summary>
	public class SaveDataRestorer : ISaveDataRestorer
	{
		/// <summary>
		/// Maps each ID to its rebuilt instance. Every RestoreSave replaces it.
		/// </summary>
		private Dictionary<int, object> _objects;

		public SaveDataRestorer()
		{
			ExceptionsEnabled = true;
		}

		///<inheritdoc/>
		public bool ExceptionsEnabled
		{
			get;
			set;
		}

		///<inheritdoc/>
		public void RestoreSave(SaveGame save)
		{
			_objects = new Dictionary<int, object>();
			foreach(SavedObject saved in save.Objects)
			{
				Type type = FindType(saved.TypeName);
				object obj = type == null ? null : Create(type, saved);
				if(obj != null)
					_objects[saved.Id] = obj;
			}

			foreach(SavedObject saved in save.Objects)
			{
				object obj;
				if(_objects.TryGetValue(saved.Id, out obj))
					Fill(obj, saved);
			}

			foreach(SavedObject statics in save.Statics)
			{
				Type type = FindType(statics.TypeName);
				if(type != null)
					SetFields(null, type, statics, true);
			}
		}

		private Type FindType(string name)
		{
			Type type = Type.GetType(name);
			if(type == null)
				Fail(new SaveLoadException("Type " + name + " was not found."));
			return type;
		}

		private object Create(Type type, SavedObject saved)
		{
			if(type.IsArray)
				return Array.CreateInstance(type.GetElementType(), saved.Items == null ? 0 : saved.Items.Count);

			ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if(constructor == null || type.IsAbstract)
			{
				Fail(new MissingConstuctorException(type));
				return null;
			}
			return constructor.Invoke(null);
		}

		private void Fill(object obj, SavedObject saved)
		{
			if(saved.Items == null)
			{
				SetFields(obj, obj.GetType(), saved, false);
				return;
			}

			Type type = obj.GetType();
			// Non-generic collections fall back to object for both key and value. For a
			// Dictionary<string,int> the arguments are string and int, and the items are stored
			// flat as key, value, key, value.
			Type[] arguments = type.IsGenericType ? type.GetGenericArguments() : new Type[] { typeof(object), typeof(object) };
			Array array = obj as Array;
			IDictionary dictionary = obj as IDictionary;
			IList list = obj as IList;
			if(array != null)
			{
				for(int i = 0; i < saved.Items.Count; i++)
					array.SetValue(FromSaved(saved.Items[i], type.GetElementType()), i);
			}
			else if(dictionary != null)
			{
				dictionary.Clear();
				// Items are read in pairs; an odd last item has no value and is skipped.
				for(int i = 0; i + 1 < saved.Items.Count; i += 2)
					dictionary[FromSaved(saved.Items[i], arguments[0])] = FromSaved(saved.Items[i + 1], arguments[1]);
			}
			else if(list != null)
			{
				list.Clear();
				foreach(object item in saved.Items)
					list.Add(FromSaved(item, arguments[0]));
			}
			else if(SaveDataCreator.IsQueue(type))
			{
				// A queue is reached by reflection here because it matches neither IList nor
				// IDictionary above.
				type.GetMethod("Clear").Invoke(obj, null);
				MethodInfo enqueue = type.GetMethod("Enqueue");
				foreach(object item in saved.Items)
					enqueue.Invoke(obj, new object[] { FromSaved(item, arguments[0]) });
			}
		}

		///<summary>
		///Sets the saved fields on the object (null for statics) and gives it back, so a boxed struct comes back filled.
		///</summary>
		private object SetFields(object obj, Type type, SavedObject saved, bool isStatic)
		{
			Dictionary<string, FieldInfo> fields = isStatic ? SaveFields.StaticFields(type) : SaveFields.InstanceFields(type);
			foreach(KeyValuePair<string, object> value in saved.Fields)
			{
				FieldInfo field;
				if(!fields.TryGetValue(value.Key, out field))
				{
					Fail(new FieldNotFoundException(type, value.Key, isStatic));
					continue;
				}
				field.SetValue(obj, FromSaved(value.Value, field.FieldType));
			}

			// Every known field that is absent from the save is reported. If the failure is only
			// logged, the field keeps its current value.
			foreach(KeyValuePair<string, FieldInfo> field in fields)
			{
				if(saved.Fields.ContainsKey(field.Key))
					continue;
				Type fieldType = field.Value.FieldType;
				if(fieldType.IsValueType || fieldType == typeof(string))
					Fail(new ValueNotFoundException(field.Key));
				else
					Fail(new ReferenceNotFoundException(field.Key));
			}
			return obj;
		}

		private object FromSaved(object value, Type type)
		{
			if(value == null)
				return type.IsValueType ? Activator.CreateInstance(type) : null;

			SavedReference reference = value as SavedReference;
			if(reference != null)
			{
				object obj;
				if(!_objects.TryGetValue(reference.Id, out obj))
				{
					Fail(new ObjectNotFoundException(reference.Id));
					return null;
				}
				if(!type.IsInstanceOfType(obj))
				{
					Fail(new ObjectTypeMismatchException(type, obj.GetType(), reference.Id));
					return null;
				}
				return obj;
			}

			SavedObject structValue = value as SavedObject;
			if(structValue != null)
			{
				Type structType = FindType(structValue.TypeName);
				if(structType == null)
					return type.IsValueType ? Activator.CreateInstance(type) : null;
				// Activator returns a boxed struct and SetFields fills that same box, so the
				// returned object carries the restored fields.
				return SetFields(Activator.CreateInstance(structType), structType, structValue, false);
			}

			Type target = Nullable.GetUnderlyingType(type) ?? type;
			if(target.IsEnum)
				return Enum.ToObject(target, value);
			if(target.IsInstanceOfType(value))
				return value;
			// Otherwise the value is converted with the invariant culture. For example, an int
			// saved for a field now declared long becomes a long.
			return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
		}

		private void Fail(SaveLoadException exception)
		{
			// With exceptions off, the caller carries on with null, a default value or the next
			// field.
			if(ExceptionsEnabled)
				throw exception;
			Debug.LogWarning(exception.Message);
		}
	}
}
