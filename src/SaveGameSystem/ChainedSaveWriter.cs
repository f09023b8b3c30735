using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SaveGameSystem
{
	///<summary>
	///A composition of ISaveWriters which will all be used but where one writer will be chosen as the primary writer. Reading a save will use the data in the primary writer, but then ignore the abailable writers. Writing a save will write to the primary writer and all available writers.
	///</summary>
	public class ChainedSaveWriter : ISaveWriter
	{
		public ChainedSaveWriter()
		{
		}

		///<summary>
		///The save writer that will be used to determine which (single) object graph will be loaded.
		///</summary>
		public ISaveWriter PrimaryWriter
		{
			get
			{
				return _primaryWriter;
			}
			set
			{
				// The primary writer is also added to the write list, so saving always reaches it
				// even if AddWriter was never called for it.
				_primaryWriter = value;
				// The Contains check stops a writer already added from being written to twice on
				// each save.
				if(!_writers.Contains(value))
					_writers.Add(value);
			}
		}

		///<summary>
		///Add a writer to this chained writer. It will be written to if this object is used to save data.
		///</summary>
		public void AddWriter(ISaveWriter writer)
		{
			// No duplicate check here, so adding the same writer twice makes WriteSave call it
			// twice.
			_writers.Add(writer);
			// The first writer added becomes primary unless one was already set; later additions
			// never replace it.
			if(_primaryWriter == null)
				PrimaryWriter = writer;
		}

		///<inheritdoc/>
		public SaveGame ReadSave(Stream stream)
		{
			// Only the primary writer is consulted; other writers' data is never read.
			return PrimaryWriter.ReadSave(stream);
		}

		///<inheritdoc/>
		public void WriteSave(SaveGame save, Stream stream)
		{
			// Every writer receives the same stream in list order, so each write starts where the
			// previous writer left the stream position.
			foreach(var writer in _writers)
				writer.WriteSave(save, stream);
		}

		private ISaveWriter _primaryWriter;
		private readonly List<ISaveWriter> _writers = new List<ISaveWriter>();
	}
}
