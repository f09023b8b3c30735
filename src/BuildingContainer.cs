/*
 * Holds the cost and requirement values for each building type in an asset loaded lazily from
 * Resources. Lookups search the list by type and use the first match.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingContainer : ScriptableObject
{

	[System.Serializable]
	public class BuildingEntry
	{
		public Building.Type 	type;
		public int				cost;
		public int				requirements;
	}
	
	public const string Path = "Scriptable Objects";
	public const string AssetName = "BuildingContainer";
	
	private static BuildingContainer _instance;
	
	public List< BuildingEntry > buildings;
	
	public static BuildingContainer Instance
	{
		get
		{
			// The asset loads once on first access. A failed load logs an error and returns null,
			// and the load is tried again on the next access.
			if( _instance == null )
			{
				_instance = Resources.Load< BuildingContainer >( Path + "/" + AssetName );
				
				if( _instance == null )
					Debug.LogError( "BuildingContainer asset is not found! Create new Building Container from Tools!" );
			}
			
			return _instance;
		}
	}

	public BuildingEntry AddBuilding( Building.Type type )
	{
		BuildingEntry entry = new BuildingEntry { type = type };
		buildings.Add( entry );
		return entry;
	}

	/// <summary>
	/// Returns the first entry with this type, or null if there is none.
	/// </summary>
	public BuildingEntry GetEntry( Building.Type type )
	{
		return buildings.Find( obj => obj.type == type );
	}
	
	/// <summary>
	/// Throws NullReferenceException when the type has no entry, and GetRequirements does the same.
	/// </summary>
	public int GetCost( Building.Type type )
	{
		return GetEntry( type ).cost;
	}
	
	public int GetRequirements( Building.Type type )
	{
		return GetEntry( type ).requirements;
	}
}
