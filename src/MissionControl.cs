/*
 * Drives the in-mission control panel. When a breakdown vehicle is created, it fills the log grid
 * with one item for the main breakdown and one for each minor breakdown. Every frame it copies the
 * mission manager's completion state and action count into labels. The first time completion is
 * seen, it starts an endless colour pulse on the exit button. Pressing exit either ends the
 * mission at once or first asks for confirmation. Ending hides this panel and raises
 * MissionEndPressed with the manager's end info.
 */
using System;
using UnityEngine;

public class MissionControl : MonoBehaviour
{
    private const string ResolvedKey = "MISSION_CONTROL_RESOLVED";
    private const string UnresolvedKey = "MISSION_CONTROL_UNRESOLVED";

    public GameObject missionLogItem;
    public UIGrid logGrid;
    public DalneRia.UI.LocalizedLabel descriptionLabel;
    public DalneRia.UI.LocalizedLabel statusLabel;
    public UILabel actionCountLabel;
    public UIButton exitButton;
    public UISprite buttonInsideSprite;
    public Color tweenColor;
    public float tweenDuration;

    /// <summary>
    /// Latches true the first time the manager reports completion, so the button tween in Update is
    /// started only once; nothing here resets it.
    /// </summary>
    private bool _missionCompleted;

    /// <summary>
    /// Static, so listeners on other objects get the end info without holding a reference to this
    /// panel; a listener must unsubscribe before it is destroyed, because the static event keeps it
    /// reachable.
    /// </summary>
    public static event Action<DalneRia.MissionActionManager.MissionEndInfo> MissionEndPressed;

    private void Awake()
    {
        // Each subscription made here is undone in OnDestroy, so a destroyed panel is not called
        // back.
        EventDelegate.Add(exitButton.onClick, OnExitButtonClicked);
        DalneRia.UI.BreakdownVehicle.BreakdownVehicleCreated += OnBreakdownVehicleCreated;
    }

    private void OnDestroy()
    {
        EventDelegate.Remove(exitButton.onClick, OnExitButtonClicked);
        DalneRia.UI.BreakdownVehicle.BreakdownVehicleCreated -= OnBreakdownVehicleCreated;
    }

    private void Update()
    {
        if (!_missionCompleted && MonoSingleton<DalneRia.MissionActionManager>.Instance.IsCompleted)
        {
            _missionCompleted = true;
            Holoville.HOTween.TweenParms parms = new Holoville.HOTween.TweenParms();
            parms.Prop("color", tweenColor);
            // A loop count of -1 repeats without end, and Yoyo plays forward then back, so the
            // sprite colour swings between its starting colour and tweenColor for as long as the
            // panel lives.
            parms.Loops(-1, Holoville.HOTween.LoopType.Yoyo);
            parms.Ease(Holoville.HOTween.EaseType.Linear);

            Holoville.HOTween.HOTween.To(buttonInsideSprite, tweenDuration, parms);

        }

        // Both labels are rewritten every frame rather than on change, so they follow the manager
        // with no event wiring.
        statusLabel.Text = MonoSingleton<DalneRia.MissionActionManager>.Instance.IsCompleted ? ResolvedKey : UnresolvedKey;
        actionCountLabel.text = MonoSingleton<DalneRia.MissionActionManager>.Instance.ActionsSpent.ToString();
    }

    private void OnBreakdownVehicleCreated()
    {
        if (DalneRia.Mission.CurrentMission != null)
        {
            descriptionLabel.Text = DalneRia.Mission.CurrentMission.NameKey;

        }

        // Each CreateLogItem call adds a child and repositions the grid, so a vehicle with n minor
        // breakdowns causes n + 1 repositions.
        CreateLogItem(DalneRia.Core.AccidentVehicle.Current.MainBreakdown);

        foreach (DalneRia.Core.Breakdown breakdown in DalneRia.Core.AccidentVehicle.Current.MinorBreakdowns)
        {
            CreateLogItem(breakdown);
        }
    }

    private void OnExitButtonClicked()
    {
        // An unresolved mission opens a prompt whose callback is EndMission; EndMission acts only
        // when it receives true, so a false answer leaves the panel open.
        if (!MonoSingleton<DalneRia.MissionActionManager>.Instance.IsCompleted)
        {
            string sheet = LocalizationSheets.Get(LocalizationSheets.Sheet.PopUpTexts);
            PromptHolder.CreateDialogue(
                Language.Get("END_MISSION_PREMATURELY_TITLE", sheet),
                Language.Get("END_MISSION_PREMATURELY_INFO", sheet),
                EndMission);
            return;
        }

        if (!MonoSingleton<DalneRia.MissionActionManager>.Instance.AllPartsAttached)
        {
            // Reached only when the mission is completed but parts are missing. The first
            // achievement needs either the tires or the serpentine belt to be missing. The second
            // needs both missing while the lights are on and the door is open.
            if (Steamworks.SteamInterface != null && (!MonoSingleton<DalneRia.MissionActionManager>.Instance.TiresAttached || !MonoSingleton<DalneRia.MissionActionManager>.Instance.SerpentineBeltAttached))
            {
                Steamworks.SteamInterface.Stats.SetAchievement("ACH_EXIT_ATTEMPT_1");
                Steamworks.SteamInterface.Stats.StoreStats();
            }

            if (Steamworks.SteamInterface != null && !MonoSingleton<DalneRia.MissionActionManager>.Instance.TiresAttached && !MonoSingleton<DalneRia.MissionActionManager>.Instance.SerpentineBeltAttached && MonoSingleton<DalneRia.MissionActionManager>.Instance.LightsOn && MonoSingleton<DalneRia.MissionActionManager>.Instance.DoorOpen)
            {
                Steamworks.SteamInterface.Stats.SetAchievement("ACH_EXIT_ATTEMPT_2");
                Steamworks.SteamInterface.Stats.StoreStats();
            }

            string sheet = LocalizationSheets.Get(LocalizationSheets.Sheet.PopUpTexts);
            PromptHolder.CreateDialogue(
                Language.Get("END_MISSION_MISSINGPARTS_TITLE", sheet),
                Language.Get("END_MISSION_MISSINGPARTS_INFO", sheet),
                EndMission);
            return;
        }

        // Completed with every part attached: the mission ends with no prompt.
        EndMission(true);
    }

    private void EndMission(bool state)
    {
        if (state)
        {
            // The panel hides itself before raising the event, so listeners see it already
            // inactive.
            gameObject.SetActive(false);

            // The event is null when nobody is subscribed, so it is checked before it is invoked.
            if (MissionEndPressed != null)
            {
                MissionEndPressed(MonoSingleton<DalneRia.MissionActionManager>.Instance.GetMissionEndInfo());
            }
        }
    }

    public void CreateLogItem(DalneRia.Core.Breakdown breakdown)
    {
        if (missionLogItem == null)
        {
            // Without a prefab no row can be built, so the error is logged and the breakdown is
            // left out of the log.
            Debug.LogError("Prefab link missing! Assign correct prefab to the script ");
            return;
        }

        var obj = Instantiate(missionLogItem) as GameObject;

        // Setting transform.parent keeps the world position and scale, so both are reset
        // afterwards to place the row at the grid's origin with unit scale.
        obj.transform.parent = logGrid.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        // The prefab must carry a MissionLogItem; if it doesn't, GetComponent returns null and the
        // next line throws.
        MissionLogItem item = obj.GetComponent<MissionLogItem>();
        item.SetItem(breakdown);

        UpdateContainers();
    }

    private void UpdateContainers()
    {
        logGrid.Reposition();
    }
}
