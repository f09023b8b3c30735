/*
 * Marks an object with a building type and has no logic of its own.
 */
using UnityEngine;

public class BuildingMenuCameraTarget : MonoBehaviour
{
	public Building.Type type;
}
