using System;
using System.Collections.Generic;
using System.Reflection;

namespace SaveGameSystem
{
	///<summary>
	///Which fields of a type are saved, by the save attributes: the visibilities its SaveInstanceFields or SaveStaticFields attribute selects (all when it has none), plus the fields marked IncludeInSave, less those marked ExcludeFromSave. Base classes' fields count too unless the type is marked DontSaveBaseClass. Delegates (event subscribers) and engine objects are not data and are never saved; nor are constants and static read-only fields.
	///</summary>
	internal static class SaveFields
	{
		private const BindingFlags Declared = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private static readonly Dictionary<Type, Dictionary<string, FieldInfo>> _instanceFields = new Dictionary<Type, Dictionary<string, FieldInfo>>();
		private static readonly Dictionary<Type, Dictionary<string, FieldInfo>> _staticFields = new Dictionary<Type, Dictionary<string, FieldInfo>>();

		///<summary>
		///The saved instance fields by name, the type's own before its base classes'; a base class field whose name is taken is named by its class too.
		///</summary>
		public static Dictionary<string, FieldInfo> InstanceFields(Type type)
		{
			Dictionary<string, FieldInfo> fields;
			if(_instanceFields.TryGetValue(type, out fields))
				return fields;

			Visibilities visibilities = Selection(type, typeof(SaveInstanceFieldsAttribute), true);
			bool baseClasses = !type.IsDefined(typeof(DontSaveBaseClassAttribute), false);
			fields = new Dictionary<string, FieldInfo>();
			for(Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = baseClasses ? t.BaseType : null)
			{
				foreach(FieldInfo field in t.GetFields(Declared | BindingFlags.Instance))
				{
					if(IsSaved(field, visibilities))
						fields.Add(fields.ContainsKey(field.Name) ? t.Name + "." + field.Name : field.Name, field);
				}
			}
			_instanceFields[type] = fields;
			return fields;
		}

		///<summary>
		///The saved static fields of the type itself, by name.
		///</summary>
		public static Dictionary<string, FieldInfo> StaticFields(Type type)
		{
			Dictionary<string, FieldInfo> fields;
			if(_staticFields.TryGetValue(type, out fields))
				return fields;

			Visibilities visibilities = Selection(type, typeof(SaveStaticFieldsAttribute), false);
			fields = new Dictionary<string, FieldInfo>();
			foreach(FieldInfo field in type.GetFields(Declared | BindingFlags.Static))
			{
				if(!field.IsLiteral && !field.IsInitOnly && IsSaved(field, visibilities))
					fields.Add(field.Name, field);
			}
			_staticFields[type] = fields;
			return fields;
		}

		///<summary>
		///False for delegates and engine objects, which a save cannot hold.
		///</summary>
		public static bool IsData(Type type)
		{
			return !typeof(Delegate).IsAssignableFrom(type) && !typeof(UnityEngine.Object).IsAssignableFrom(type);
		}

		///<summary>
		///The visibilities the type's attribute selects, all when it has none.
		///</summary>
		private static Visibilities Selection(Type type, Type attributeType, bool inherit)
		{
			SaveFieldsAttribute attribute = (SaveFieldsAttribute)Attribute.GetCustomAttribute(type, attributeType, inherit);
			return attribute == null ? Visibilities.All : attribute.IncludedVisibilities;
		}

		private static bool IsSaved(FieldInfo field, Visibilities visibilities)
		{
			if(field.IsDefined(typeof(ExcludeFromSaveAttribute), false) || !IsData(field.FieldType))
				return false;
			if(field.IsDefined(typeof(IncludeInSaveAttribute), false))
				return true;
			return (VisibilityOf(field) & visibilities) != Visibilities.None;
		}

		private static Visibilities VisibilityOf(FieldInfo field)
		{
			if(field.IsPublic)
				return Visibilities.Public;
			if(field.IsAssembly)
				return Visibilities.Internal;
			if(field.IsFamilyOrAssembly)
				return Visibilities.Protected | Visibilities.Internal;
			if(field.IsFamily || field.IsFamilyAndAssembly)
				return Visibilities.Protected;
			return Visibilities.Private;
		}
	}
}
