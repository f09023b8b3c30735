/*
 * Writes a SaveGame in a fixed order and reads it back in the same order. The order is: the format
 * marker, the header's description and time, then the statics and the objects, each list as a
 * count followed by its objects. ReadSave mirrors WriteSave step for step, so a change to one must
 * be matched in the other. Every value starts with a Tag byte. Nested SavedObjects are written
 * inline as structs, while a SavedReference stores only its ID.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SaveGameSystem
{
	///<summary>
	///Writes a save as binary data: the header, then the statics and the objects, each with its ID, type, named fields and items; primitives are kept as their type code and invariant text.
	///</summary>
	public class BinarySaveWriter : ISaveWriter
	{
		private const string Format = "SAVE1";

		/// <summary>
		/// The numeric value of each member is written to the stream. Reordering or inserting
		/// members changes what existing saves mean.
		/// </summary>
		private enum Tag : byte
		{
			Null,
			Primitive,
			String,
			Reference,
			Struct
		}

		///<inheritdoc/>
		public SaveGame ReadSave(Stream stream)
		{
			// The last argument true leaves the stream open, so the caller keeps ownership of it.
			BinaryReader reader = new BinaryReader(stream, Encoding.UTF8, true);
			if(reader.ReadString() != Format)
				throw new SaveLoadException("The data is not a save.");

			// The time round-trips through ToBinary and FromBinary, which keep the DateTime's
			// Kind.
			SaveGame save = new SaveGame(new SaveHeader(reader.ReadString(), DateTime.FromBinary(reader.ReadInt64())));
			ReadObjects(reader, save.Statics);
			ReadObjects(reader, save.Objects);
			return save;
		}

		///<inheritdoc/>
		public void WriteSave(SaveGame save, Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8, true);
			writer.Write(Format);
			writer.Write(save.Header.Description);
			writer.Write(save.Header.Time.ToBinary());
			WriteObjects(writer, save.Statics);
			WriteObjects(writer, save.Objects);
			writer.Flush();
		}

		private static void WriteObjects(BinaryWriter writer, List<SavedObject> objects)
		{
			writer.Write(objects.Count);
			foreach(SavedObject obj in objects)
				WriteObject(writer, obj);
		}

		private static void WriteObject(BinaryWriter writer, SavedObject obj)
		{
			writer.Write(obj.Id);
			writer.Write(obj.TypeName);
			writer.Write(obj.Fields.Count);
			foreach(KeyValuePair<string, object> field in obj.Fields)
			{
				writer.Write(field.Key);
				WriteValue(writer, field.Value);
			}
			// -1 marks "no item list", which is distinct from an empty one (0). ReadObject turns
			// -1 back into Items = null.
			writer.Write(obj.Items == null ? -1 : obj.Items.Count);
			if(obj.Items != null)
			{
				foreach(object item in obj.Items)
					WriteValue(writer, item);
			}
		}

		private static void WriteValue(BinaryWriter writer, object value)
		{
			SavedReference reference = value as SavedReference;
			SavedObject structValue = value as SavedObject;
			if(value == null)
			{
				writer.Write((byte)Tag.Null);
			}
			else if(value is string)
			{
				writer.Write((byte)Tag.String);
				writer.Write((string)value);
			}
			else if(reference != null)
			{
				writer.Write((byte)Tag.Reference);
				writer.Write(reference.Id);
			}
			else if(structValue != null)
			{
				writer.Write((byte)Tag.Struct);
				WriteObject(writer, structValue);
			}
			else
			{
				// Any other value is stored as its TypeCode byte and its invariant-culture text.
				// For example, the double 1.5 becomes the Double code and "1.5". ReadValue parses
				// it with the same culture, so a comma-decimal locale cannot change the number.
				writer.Write((byte)Tag.Primitive);
				writer.Write((byte)Type.GetTypeCode(value.GetType()));
				writer.Write(Convert.ToString(value, CultureInfo.InvariantCulture));
			}
		}

		private static void ReadObjects(BinaryReader reader, List<SavedObject> objects)
		{
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++)
				objects.Add(ReadObject(reader));
		}

		private static SavedObject ReadObject(BinaryReader reader)
		{
			SavedObject obj = new SavedObject(reader.ReadInt32(), reader.ReadString());
			int fields = reader.ReadInt32();
			for(int i = 0; i < fields; i++)
			{
				string name = reader.ReadString();
				obj.Fields[name] = ReadValue(reader);
			}
			int items = reader.ReadInt32();
			if(items >= 0)
			{
				obj.Items = new List<object>(items);
				for(int i = 0; i < items; i++)
					obj.Items.Add(ReadValue(reader));
			}
			return obj;
		}

		private static object ReadValue(BinaryReader reader)
		{
			switch((Tag)reader.ReadByte())
			{
				case Tag.Null:
					return null;
				case Tag.String:
					return reader.ReadString();
				case Tag.Reference:
					return new SavedReference(reader.ReadInt32());
				case Tag.Struct:
					return ReadObject(reader);
				case Tag.Primitive:
					TypeCode code = (TypeCode)reader.ReadByte();
					return Convert.ChangeType(reader.ReadString(), code, CultureInfo.InvariantCulture);
				default:
					// A tag byte outside the enum means the reader is out of step with the data.
					throw new SaveLoadException("The save's data is damaged.");
			}
		}
	}
}
