using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
	public MusicManager.Sound music;
	
	// Use this for initialization
	void Start ()
	{
		// Runs once, when this object is first enabled.
		MonoSingleton<MusicManager>.Instance.PlayMusic( music );
	}
}
