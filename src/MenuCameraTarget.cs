/*
 * Marks a camera pose, read from this object's transform, for one menu state.
 */
using UnityEngine;

public class MenuCameraTarget : MonoBehaviour
{
    public MenuManager.State state;
}
