/*
 * Hides its game object when a month ends or the mission end button is pressed, through two static
 * events subscribed in Awake. Only OnDestroy unsubscribes, so the handlers stay attached while the
 * object is inactive.
 */
using DalneRia;
using UnityEngine;

public class GameControl : MonoBehaviour
{
    private void Awake()
    {
        RegionController.MonthEnded += RegionController_MonthEnded;
        MissionControl.MissionEndPressed += OnMissionEndPressed;
    }

    private void OnDestroy()
    {
        RegionController.MonthEnded -= RegionController_MonthEnded;
        MissionControl.MissionEndPressed -= OnMissionEndPressed;
    }

    private void OnMissionEndPressed(MissionActionManager.MissionEndInfo info)
    {
        gameObject.SetActive(false);
    }

    private void RegionController_MonthEnded(RegionController.MonthEndInfo info)
    {
        gameObject.SetActive(false);
    }
}
