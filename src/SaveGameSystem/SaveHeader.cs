using System;

namespace SaveGameSystem
{
	///<summary>
	///What a slot shows of its save: the name the player gave it and when it was made.
	///</summary>
	public class SaveHeader
	{
		///<summary>
		///A missing description is kept as an empty name.
		///</summary>
		public SaveHeader(string description)
			: this(description, DateTime.Now)
		{
		}

		public SaveHeader(string description, DateTime time)
		{
			Description = description == null ? string.Empty : description;
			Time = time;
		}

		public string Description
		{
			get;
			private set;
		}

		public DateTime Time
		{
			get;
			private set;
		}
	}
}
