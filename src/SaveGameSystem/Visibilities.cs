using System;
using System.Reflection;

namespace SaveGameSystem
{
	/// <summary>
	/// This Enum works the same way as BindingFlags does. Instead of simply
	/// using Public to stand for (BindingFlags.Public | BindingFlags.Instance),
	/// Private now stands for (BindingFlags.NonPublic | BindingFlags.Instance), etc.
	/// </summary>
	[Flags]
	public enum Visibilities
	{
		None	  = 0,

		Public	  = 0x01,

		Internal  = 0x02,

		Protected = 0x04,

		Private   = 0x08,

		/// <summary>
		/// All is the union of the four flags above: 0x01 | 0x02 | 0x04 | 0x08 = 0x0F.
		/// </summary>
		All		  = 0x0F,
	}
}
