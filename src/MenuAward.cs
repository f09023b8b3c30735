/*
 * Award building in the menu scene that opens only once all missions are completed. It swaps its
 * model in Overview, and plays fireworks with ambient sound only in the End state.
 */
using DalneRia;
using UnityEngine;

public class MenuAward: MenuBuilding
{
    public ParticleSystem fireworks;

    public GameObject regular;
    public GameObject available;

    protected override void OnStateChanged(MenuManager.State state)
    {
        base.OnStateChanged(state);

        // With, say, 5 of 6 missions done this is false, so clicks are ignored and the regular
        // model stays.
        bool showAvailable = DalneRia.Mission.CompletedMissions() >= DalneRia.Mission.MissionAmount();

        if (state == MenuManager.State.Overview)
        {
            // Once every mission is completed the available model replaces the regular one.
            regular.SetActive(!showAvailable);
            available.SetActive(showAvailable);
        }

        if (state == MenuManager.State.End)
        {
            fireworks.Play();

            MusicManager.Instance.PlayAmbient(MusicManager.Sound.AmbientFireworks);
        }
        else
        {
            fireworks.Stop();
            MusicManager.Instance.StopAmbient();
        }
    }

    protected override void OnClick()
    {
        bool showAvailable = DalneRia.Mission.CompletedMissions() >= DalneRia.Mission.MissionAmount();

        if (showAvailable)
        {
            base.OnClick();
        }
    }
}
