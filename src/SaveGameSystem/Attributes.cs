using System;

namespace SaveGameSystem
{
	///<summary>
	///Add this attribute to your class to exclude its base classes from saving. Equivilent to using only the <see cref="IncludeInSaveAttribute"/> on each field in the derived class. 
	///</summary>
	[AttributeUsage(AttributeTargets.Class|AttributeTargets.Struct)]
	public class DontSaveBaseClassAttribute : Attribute
	{

	}

	///<summary>
	///Used to specify whether which fields with different visibilities should be saved
	///</summary>
	[AttributeUsage(AttributeTargets.Class|AttributeTargets.Struct)]
	public abstract class SaveFieldsAttribute : Attribute
	{
		/// <summary>
		/// Defaults to Visibilities.All, so applying a derived attribute with no argument selects
		/// fields of every visibility.
		/// </summary>
		protected SaveFieldsAttribute(Visibilities includedVisibilities = Visibilities.All)
		{
			// Set only here or by derived classes; the protected setter keeps users of the
			// attribute from changing it after it is read.
			IncludedVisibilities = includedVisibilities;
		}

		///<summary>
		///What fields with different visibilities should be saved for the decorated class
		///</summary>
		public Visibilities IncludedVisibilities
		{
			get;
			protected set;
		}
	}

	///<summary>
	///Used to specify whether which <b>static</b> fields of a class with different visibilities should be saved
	///</summary>
	[AttributeUsage(AttributeTargets.Class|AttributeTargets.Struct)]
	public class SaveStaticFieldsAttribute : SaveFieldsAttribute
	{
		/// <summary>
		/// Applies to static fields only; instance fields are selected by
		/// SaveInstanceFieldsAttribute, and a type may carry both.
		/// </summary>
		public SaveStaticFieldsAttribute(Visibilities includedVisibilities = Visibilities.All)
			: base(includedVisibilities)
		{
		}
	}

	///<summary>
	///Used to specify whether which <b>instance</b> fields of a class with different visibilities should be saved
	///</summary>
	[AttributeUsage(AttributeTargets.Class|AttributeTargets.Struct)]
	public class SaveInstanceFieldsAttribute : SaveFieldsAttribute
	{
		/// <summary>
		/// Applies to instance fields only, independent of any SaveStaticFieldsAttribute on the
		/// same type.
		/// </summary>
		public SaveInstanceFieldsAttribute(Visibilities includedVisibilities = Visibilities.All)
			: base(includedVisibilities)
		{
		}

	}

	///<summary>
	///Deccorate a field with this attribute to include that field when saving
	///</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class IncludeInSaveAttribute : Attribute
	{

	}

	///<summary>
	///Deccorate a field with this attribute to exclude that field when saving
	///</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class ExcludeFromSaveAttribute : Attribute
	{
		
	}
}
