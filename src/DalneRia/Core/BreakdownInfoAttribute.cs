/*
 * Marks classes with an optional name and a minor flag through a class-only attribute.
 */
using System;

namespace DalneRia.Core {
	
	[AttributeUsage(AttributeTargets.Class)]
	public class BreakdownInfoAttribute : Attribute {
		
		public BreakdownInfoAttribute()
		{

		}
		
		public BreakdownInfoAttribute(string name)
		{
			Name = name;
		}
		
		public string Name { set; get; }
		/// <summary>
		/// IsMinor is false unless set as a named argument.
		/// </summary>
		public bool IsMinor { set; get; }
		
	}
}
