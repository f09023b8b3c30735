using System;
using UnityEngine;
using SaveGameSystem;

/// <summary>
/// Base of every object on the region map (districts, stations, call-outs, units). Create and
/// Remove announce an object to the map, which gives it a marker, and UpdateValue tells that
/// marker the object changed.
/// </summary>
[SaveInstanceFields(Visibilities.All)]
public abstract class AObject
{
	public static event Action<AObject> Created;
	public static event Action<AObject> Removed;

	[field: ExcludeFromSave]
	public event Action ValueChanged;

	protected string _name;
	protected Vector3 _position;
	protected District _district;

	protected AObject(string name)
	{
		_name = name;
	}

	/// <summary>
	/// Used when restoring from a save.
	/// </summary>
	protected AObject()
	{
	}

	public virtual string Name
	{
		get
		{
			return _name;
		}
	}

	public Vector3 Position
	{
		get
		{
			return _position;
		}
		set
		{
			_position = value;
		}
	}

	public District MyDistrict
	{
		get
		{
			return _district;
		}
		set
		{
			_district = value;
		}
	}

	public virtual bool Enabled
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// The marker prefab shown over this object on the map.
	/// </summary>
	public abstract string ItemPrefabPath
	{
		get;
	}

	protected virtual void Select()
	{
	}

	/// <summary>
	/// Key -1 (left click) selects the object.
	/// </summary>
	public virtual void ObjectClicked(int key)
	{
		if (key == -1)
		{
			Select();
		}
	}

	public static void UpdateValue(AObject obj)
	{
		if (obj.ValueChanged != null)
		{
			obj.ValueChanged();
		}
	}

	public static void Create(AObject obj)
	{
		if (Created != null)
		{
			Created(obj);
		}
	}

	public static void Remove(AObject obj)
	{
		if (Removed != null)
		{
			Removed(obj);
		}
	}
}
