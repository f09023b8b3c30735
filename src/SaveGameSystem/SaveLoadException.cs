using System;

namespace SaveGameSystem
{
	///<summary>
	///The exception that is thrown when an error occurs while reading or writing saved data.
	///</summary>
	public class SaveLoadException : Exception
	{
		///<summary>
		///Creates a save load exception
		///</summary>
		public SaveLoadException()
		{
		}

		///<inheritdoc/>
		public SaveLoadException(string message) : base(message)
		{
		}
	}

	///<summary>
	///The exception that is thrown when saved data has data not found in the saved data.
	///</summary>
	public class DataNotFoundException : SaveLoadException
	{
		///<inheritdoc/>
		public DataNotFoundException(string message) : base(message)
		{
		}
	}

	///<summary>
	///The exception that is thrown when a value is not found in the saved data.
	///</summary>
	public class ValueNotFoundException : DataNotFoundException
	{
		///<inheritdoc/>
		public ValueNotFoundException(string message, string valueName) : base(message)
		{
			// Kept separately from the message so callers can find the missing value's name
			// without parsing text.
			ValueName = valueName;
		}

		///<inheritdoc/>
		public ValueNotFoundException(string valueName) : this("Value " + valueName + " was not found in saved data.", valueName)
		{
			
		}

		///<summary>
		///The name of the missing value.
		///</summary>
		public string ValueName
		{
			get;
			private set;
		}
	}

	///<summary>
	///The exception that is thrown when a reference is not found in the saved data.
	///</summary>
	public class ReferenceNotFoundException : DataNotFoundException
	{
		///<inheritdoc/>
		public ReferenceNotFoundException(string message, string referenceName) : base(message)
		{
			// Kept separately from the message so callers can find the missing reference's name
			// without parsing text.
			ReferenceName = referenceName;
		}

		///<inheritdoc/>
		public ReferenceNotFoundException(string referenceName) : this("Reference " + referenceName + " was not found in saved data.", referenceName)
		{
			
		}

		///<summary>
		///The name of the missing referenceName.
		///</summary>
		public string ReferenceName
		{
			get;
			private set;
		}
	}

	///<summary>
	///The exception that is thrown when an object by ID is not found in the saved data.
	///</summary>
	public class ObjectNotFoundException : SaveLoadException
	{
		///<inheritdoc/>
		public ObjectNotFoundException(string message, int objectId) : base(message)
		{
			// The ID is kept as a number so callers can look the object up again without parsing
			// the message.
			ObjectId = objectId;
		}

		///<inheritdoc/>
		public ObjectNotFoundException(int objectId) : this("Object by ID " + objectId + " not found.", objectId)
		{

		}

		///<summary>
		///The ID of the missing object
		///</summary>
		public int ObjectId
		{
			get;
			private set;
		}
	}

	///<summary>
	///The exception that is thrown when a field with a given name does not exist on a type.
	///</summary>
	public class FieldNotFoundException : SaveLoadException
	{
		///<inheritdoc/>
		public FieldNotFoundException(string message, Type type, string fieldName, bool isStatic = false) : base(message)
		{
			Type = type;
			FieldName = fieldName;
			IsStatic = isStatic;
		}

		///<inheritdoc/>
		public FieldNotFoundException(Type type, string fieldName, bool isStatic = false) : base(GetDefaultMessage(type, fieldName, isStatic))
		{
			Type = type;
			FieldName = fieldName;
			IsStatic = isStatic;
		}

		///<summary>
		///The type on which the field was accessed.
		///</summary>
		public Type Type
		{
			get;
			private set;
		}

		///<summary>
		///The name of the field that was accessed.
		///</summary>
		public string FieldName
		{
			get;
			private set;
		}

		///<summary>
		///If true, a static field was accessed, otherwise, an instance field was accessed.
		///</summary>
		public bool IsStatic
		{
			get;
			private set;
		}

		private static string GetDefaultMessage(Type type, string fieldName, bool isStatic)
		{
			// The message names the field kind so a missing static field can be told apart from a
			// missing instance field of the same name.
			if (isStatic)
				return type + " does not have a static field named " + fieldName;
			return type + " does not have a field named " + fieldName;
		}
	}

	///<summary>
	///The exception that is thrown when an object by ID does not match the requested type
	///</summary>
	public class ObjectTypeMismatchException : SaveLoadException
	{
		///<inheritdoc/>
		public ObjectTypeMismatchException(string message, Type requested, Type actual, int objectId) : base(message)
		{
			ObjectId = objectId;
			RequestedType = requested;
			ActualType = actual;
		}

		///<inheritdoc/>
		public ObjectTypeMismatchException(Type requested, Type actual, int objectId) : base(GetDefaultMessage(requested, actual, objectId))
		{
			ObjectId = objectId;
			RequestedType = requested;
			ActualType = actual;
		}

		///<summary>
		///The ID of the objet
		///</summary>
		public int ObjectId
		{
			get;
			private set;
		}

		///<summary>
		///The type requested of the object.
		///</summary>
		public Type RequestedType
		{
			get;
			private set;
		}

		///<summary>
		///The object's actual type.
		///</summary>
		public Type ActualType
		{
			get;
			private set;
		}

		private static string GetDefaultMessage(Type requested, Type actual, int objectId)
		{
			// For example, ID 7, requested Foo and actual Bar give "Object by ID 7 does not match
			// requested type (Requested: Foo Actual: Bar)."
			return "Object by ID " + objectId + " does not match requested type (Requested: " + requested + " Actual: " + actual + ").";
		}
	}

	///<summary>
	///The exception that is thrown when an object is attempted to be created by type without there being a parameterless constructor.
	///</summary>
	public class MissingConstuctorException : SaveLoadException
	{
		///<inheritdoc/>
		public MissingConstuctorException(string message, Type type) : base(message)
		{
			Type = type;
		}

		///<inheritdoc/>
		public MissingConstuctorException(Type type) : this(type + " does not have a parameterless constructor.", type)
		{

		}

		///<summary>
		///The type of the object that was attempted to be created
		///</summary>
		public Type Type
		{
			get;
			private set;
		}
	}
}
