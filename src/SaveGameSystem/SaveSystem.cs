using System;
using System.Collections.Generic;

namespace SaveGameSystem
{
	/// <summary>
	/// The save system's entry point. Classes whose static fields belong in a save register
	/// themselves here, from their static constructors.
	/// </summary>
	public static class SaveSystem
	{
		private static readonly List<Type> _staticTypes = new List<Type>();

		/// <summary>
		/// The registered types, in order of registration.
		/// </summary>
		public static IList<Type> StaticTypes
		{
			get { return _staticTypes.AsReadOnly(); }
		}

		public static void RegisterStaticsForSaving(Type type)
		{
			if (!_staticTypes.Contains(type))
			{
				_staticTypes.Add(type);
			}
		}
	}
}
