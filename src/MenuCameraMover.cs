/*
 * Drives the menu camera to marker objects that match the current menu state or the selected
 * building. Awake finds the camera and all markers and subscribes to MenuManager events. Start
 * then snaps the camera to the current state's marker with no motion. Later state and building
 * changes move it through MoveToPoint. OnDestroy removes the handlers so the static events stop
 * calling into a destroyed object.
 */
using System;
using UnityEngine;

public class MenuCameraMover : MonoBehaviour
{
    private MultiPointCamera _mover;
    private MenuCameraTarget[] _targets;
    private BuildingMenuCameraTarget[] _buildings;

    private void Awake()
    {
        _mover = FindObjectOfType(typeof(MultiPointCamera)) as MultiPointCamera;
        _targets = FindObjectsOfType(typeof(MenuCameraTarget)) as MenuCameraTarget[];
        _buildings = FindObjectsOfType(typeof(BuildingMenuCameraTarget)) as BuildingMenuCameraTarget[];

        MenuManager.StateChanged += OnStateChanged;
        MenuManager.SelectedBuildingChanged += OnSelectedBuildingChanged;
    }

    private void OnDestroy()
    {
        MenuManager.StateChanged -= OnStateChanged;
        MenuManager.SelectedBuildingChanged -= OnSelectedBuildingChanged;
    }

    private void Start()
    {
        SetStartPosition();
    }

    private void SetStartPosition()
    {
        var target = GetStateTarget(MenuManager.MenuState);

        if (target != null)
        {
            _mover.transform.position = target.transform.position;
            _mover.transform.rotation = target.transform.rotation;
        }
    }

    private void OnStateChanged(MenuManager.State state)
    {
        // The Upgrade state leaves the camera where it is.
        if(state == MenuManager.State.Upgrade) return;
        
        var target = GetStateTarget(state);

        if (target != null)
        {
            CameraToPosition(target.transform);
        }
    }

    private void OnSelectedBuildingChanged(Building.Type type)
    {
        var target = GetBuildingTarget(type);

        if (target != null)
        {
            CameraToPosition(target.transform);
        }
    }

    private void CameraToPosition(Transform toTransform)
    {
        if (toTransform != null)
        {
            _mover.MoveToPoint(toTransform.position, toTransform.rotation, true);
        }
    }

    private MenuCameraTarget GetStateTarget(MenuManager.State state)
    {
        // Array.Find returns the first marker whose state matches, or null when none does; callers
        // skip null.
        return Array.Find(_targets, t => t.state == state);
    }

    private BuildingMenuCameraTarget GetBuildingTarget(Building.Type type)
    {
        return Array.Find(_buildings, t => t.type == type);
    }
}
