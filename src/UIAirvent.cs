using UnityEngine;

/// <summary>
/// Has empty Start and Update methods.
/// </summary>
public class UIAirvent : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
