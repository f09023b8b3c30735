using System;
using System.Collections.Generic;
using System.Linq;

namespace DalneRia.Core {
	/// <summary>
	/// Vehicle object made of child objects. The lookups search the children depth first, in the
	/// order they were added, and a child's StatusChanged is raised again as the composite's own.
	/// </summary>
	public class VehicleObjectComposite : IVehicleObject, IVehicleObjectContainer {
		private readonly List<IVehicleObject> _children = new List<IVehicleObject>();
		private bool _isInspected;

		public event Action<IVehicleObject> StatusChanged;

		/// <summary>
		/// Broken while any child is broken.
		/// </summary>
		public bool IsBroken {
			get { return _children.Any( child => child.IsBroken ); }
		}

		/// <summary>
		/// The composite's own flag; setting it leaves the children as they are.
		/// </summary>
		public virtual bool IsInspected {
			get { return _isInspected; }
			set { _isInspected = value; }
		}

		/// <summary>
		/// Every object below this one: each child, then the objects below that child.
		/// </summary>
		public IEnumerable<IVehicleObject> AllObjects {
			get {
				foreach( var child in _children ) {
					yield return child;
					var container = child as IVehicleObjectContainer;
					if( container == null )
						continue;
					foreach( var descendant in container.AllObjects )
						yield return descendant;
				}
			}
		}

		public IEnumerable<T> GetObjectsOfType<T>() where T : class, IVehicleObject {
			return AllObjects.OfType<T>();
		}

		public T GetFirstObjectOfType<T>() where T : class, IVehicleObject {
			return GetFirstObjectOfType( typeof( T ) ) as T;
		}

		public T GetRandomObjectOfType<T>() where T : class, IVehicleObject {
			return GetRandomObjectOfType( typeof( T ) ) as T;
		}

		/// <summary>
		/// Returns null when fewer than index + 1 objects of the type exist.
		/// </summary>
		public T GetObjectByIndex<T>( int index ) where T : class, IVehicleObject {
			return GetObjectByIndex( typeof( T ), index ) as T;
		}

		public IEnumerable<IVehicleObject> GetObjectsOfType( Type type ) {
			return AllObjects.Where( obj => type.IsInstanceOfType( obj ) );
		}

		public IVehicleObject GetFirstObjectOfType( Type type ) {
			return GetObjectsOfType( type ).FirstOrDefault();
		}

		public IVehicleObject GetRandomObjectOfType( Type type ) {
			var objects = GetObjectsOfType( type ).ToList();
			if( objects.Count == 0 )
				return null;
			return objects[UnityEngine.Random.Range( 0, objects.Count )];
		}

		public IVehicleObject GetObjectByIndex( Type type, int index ) {
			return GetObjectsOfType( type ).ElementAtOrDefault( index );
		}

		protected void AddChild( IVehicleObject child ) {
			_children.Add( child );
			child.StatusChanged += OnChildStatusChanged;
		}

		/// <summary>
		/// Raises this composite's StatusChanged, so a change anywhere below reaches the vehicle.
		/// </summary>
		protected virtual void OnChildStatusChanged( IVehicleObject child ) {
			if( StatusChanged != null )
				StatusChanged( this );
		}
	}
}
