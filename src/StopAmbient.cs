using UnityEngine;

public class StopAmbient : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Runs once, when this object is first enabled.
		MonoSingleton<MusicManager>.Instance.StopAmbient();
	}
}
