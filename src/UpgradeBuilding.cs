/*
 * Menu building bound to the Building of the chosen type. Init binds it at Start and again each
 * time PlayerData is created. It shows one of three state objects, creates the building's items
 * under this transform, and follows StateChanged. Clicking an owned building records its type and
 * runs the base menu click; any other state opens a popup.
 */
using UnityEngine;

public class UpgradeBuilding : MenuBuilding
{
    public Building.Type type;
    public GameObject regular;
    public GameObject available;
    public GameObject unavailable;

    private Building _building;

    protected override void Awake()
    {
        base.Awake();
        PlayerData.DataCreated += PlayerData_DataCreated;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        PlayerData.DataCreated -= PlayerData_DataCreated;

        if (_building != null)
        {
            _building.StateChanged -= SetState;
        }
    }

    private void PlayerData_DataCreated(PlayerData data)
    {
        Init();
    }

    private void Start()
    {
        Init();
    }

    private void Init()
    {
        // If buildings are not loaded yet, Init does nothing; a later DataCreated event calls it
        // again.
        if (Building.Buildings == null)
        {
            return;
        }

        if (_building != null)
        {
            _building.StateChanged -= SetState;
        }

        _building = Building.GetBuildingOfType(type);
        if (_building != null)
        {
            SetState(_building.BuildingState);

            // Called on every Init that finds a building, so both Start and each data creation
            // reach it.
            BuildingItems.CreateBuildingItem(_building, transform);

            // One handler at a time: the one on the building taken before was removed above.
            _building.StateChanged += SetState;
        }
    }

    private void SetState(Building.State state)
    {
        // Switching the object off and back on makes Unity run its OnDisable and OnEnable on every
        // state change.
        gameObject.SetActive(false);
        regular.SetActive(state == Building.State.Owned);
        available.SetActive(state == Building.State.Available);
        unavailable.SetActive(state == Building.State.Locked);
        gameObject.SetActive(true);
    }

    protected override void OnClick()
    {
        // In NGUI, touch ID -1 is the left mouse button, so touches and other buttons are ignored.
        if (_building == null || UICamera.currentTouchID != -1)
        {
            return;
        }

        if (_building.BuildingState == Building.State.Owned)
        {
            MenuManager.SelectedType = _building.BuildingType;
            base.OnClick();
        }
        else
        {
            // Buildings that are available or locked open a popup instead of the menu.
            Popups.CreatePopup(_building);
        }
    }
}
