/*
 * Maps each sound id to an audio clip and volume in an asset loaded lazily from Resources. Lookups
 * scan the list and return the first match.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SoundContainer : ScriptableObject
{
	[System.Serializable]
	public class SoundEntry
	{
		[SerializeField]
		private MusicManager.Sound _sound;

		[SerializeField]
		private AudioClip _clip;

		[SerializeField]
		private float _volume = 1;

		public SoundEntry( MusicManager.Sound sound, AudioClip clip, float volume )
		{
			_sound = sound;
			_clip = clip;
			_volume = volume;
		}

		public AudioClip Clip
		{
			set { _clip = value; }
			get { return _clip; }
		}

		public MusicManager.Sound Sound
		{
			set { _sound = value; }
			get { return _sound; }	
		}

		public float Volume
		{
			set { _volume = value; }
			get { return _volume; }
		}
	}

	public const string Path = "Scriptable Objects";
	public const string AssetName = "SoundContainer";

	private static SoundContainer _instance;

	[SerializeField]
	public List< SoundContainer.SoundEntry > sounds = new List< SoundContainer.SoundEntry >();

	public static SoundContainer Instance
	{
		get
		{
			// The asset is cached after the first successful load. A failed load logs an error,
			// returns null and is tried again on the next access.
			if( _instance != null )
				return _instance;
			
			_instance = Resources.Load< SoundContainer >( Path + "/" + AssetName );
			
			if( _instance == null )
				Debug.LogError( "SoundContainer asset is not found! Create new SoundContainer from Tools!" );

			return _instance;
		}
	}


	/// <summary>
	/// New entries start with no clip and volume 1. If the same sound is added twice, GetEntry
	/// never reaches the later entry.
	/// </summary>
	public void AddSound( MusicManager.Sound sound )
	{
		sounds.Add( new SoundEntry( sound, null, 1 ) );
	}

	public SoundEntry GetEntry( MusicManager.Sound sound )
	{
		return sounds.Find( obj => obj.Sound == sound );
	}

	/// <summary>
	/// Throws NullReferenceException when no entry exists for the sound, and GetVolume does the
	/// same.
	/// </summary>
	public AudioClip GetClip( MusicManager.Sound sound )
	{
		return GetEntry( sound ).Clip;
	}

	public float GetVolume( MusicManager.Sound sound )
	{
		return GetEntry( sound ).Volume;
	}
}
