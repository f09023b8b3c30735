using UnityEngine;

/// <summary>
/// Scene authoring data of one station: its kind, placed where its game object stands.
/// </summary>
public class EditorStation : MonoBehaviour
{
	public enum StationType
	{
		Regular,
		Truck,
		Helicopter,
		Service
	}

	public StationType type;

	public Vector3 Position
	{
		get
		{
			return transform.position;
		}
	}
}
