/*
 * Starts the chosen ambient sound through the shared MusicManager when the object starts.
 */
using UnityEngine;

public class AmbientSound : MonoBehaviour
{
	public MusicManager.Sound	ambientSound;
	
	// Use this for initialization
	void Start ()
	{
		MonoSingleton<MusicManager>.Instance.PlayAmbient( ambientSound );
	}
}
