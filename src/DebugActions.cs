/*
 * Provides debug shortcuts and an on-screen menu for changing game state. Update polls the
 * keyboard each frame: F9 shows or hides the menu, Shift+F6 adds reputation and Shift+F7 captures
 * one district. OnGUI draws the menu as a panel on the left edge whose buttons create missions,
 * add units, capture districts, change reputation, end the month and complete missions. Actions on
 * the current region are skipped when Region.Current is null.
 */
using System;
using UnityEngine;

public class DebugActions : MonoBehaviour
{
	public Texture background;
	
	public bool debugEnabled;
	
	private void	Update()
	{
		if (Input.GetKeyDown(KeyCode.F9))
		{
			debugEnabled = !debugEnabled;
		}
		// GetKey on Shift with GetKeyDown on F6 fires once per F6 press while Shift is held, not
		// on every frame the keys stay down.
		if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.F6))
		{
			AddReputation();
		}
		if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.F7))
		{
			CaptureDistrict();
		}
	}
	
	private void	AddReputation()
	{
		if (Region.Current == null)
		{
			return;
		}
		EventLog.CreateEvent("CHEAT: Adding 100 reputation !", Color.green, 5f);
		Region.Current.CurrentReputation += 100;
	}
	
	private void	CaptureDistrict()
	{
		if (Region.Current == null)
		{
			return;
		}
		// Districts are tried in order and the loop stops at the first capture that succeeds, so
		// one press captures at most one district.
		foreach (District d in Region.Current.Districts)
		{
			if (d.MyRegion.CaptureDistrict(d))
			{
				EventLog.CreateEvent("CHEAT: Captured district !", Color.green, 5f);
				break;
			}
		}
	}
	
	private void	OnGUI()
	{
		if (!debugEnabled)
		{
			return;
		}
		// The panel is 200 pixels wide and spans the full screen height.
		Rect pos = new Rect(0, 0, 200, Screen.height);
		
		// GUI.color tints what is drawn, so the background is drawn black and the tint is reset to
		// white so the buttons below are not darkened.
		GUI.color = Color.black;
		GUI.DrawTexture(pos, background, ScaleMode.StretchToFill);
		GUI.color = Color.white;
		
		GUILayout.BeginArea(pos);
		GUILayout.Label("  Debug Actions:");
		GUILayout.Space(10);
		GUILayout.Label("  Missions:");
		// The button call comes first in the condition, so the button is always drawn and laid
		// out; the Region.Current check only decides whether the action runs.
		if (GUILayout.Button("+ Breakdown") && Region.Current != null)
		{
			MissionController.Instance.CreateDebugMission(Region.MissionType.Breakdown);
		}
		if (GUILayout.Button("+ Tow") && Region.Current != null)
		{
			MissionController.Instance.CreateDebugMission(Region.MissionType.Tow);
		}
		if (GUILayout.Button("+ Truck Repair") && Region.Current != null)
		{
			MissionController.Instance.CreateDebugMission(Region.MissionType.Truck);
		}
		if (GUILayout.Button("+ Medical") && Region.Current != null)
		{
			MissionController.Instance.CreateDebugMission(Region.MissionType.Medical);
		}
		GUILayout.Label("  Add Units:");
		if (GUILayout.Button("+ Car"))
		{
			PlayerData.Current.CreateUnit<Car>(1);
		}
		if (GUILayout.Button("+ Tow truck"))
		{
			PlayerData.Current.CreateUnit<TowTruck>(1);
		}
		if (GUILayout.Button("+ Truck Service"))
		{
			PlayerData.Current.CreateUnit<Truck>(1);
		}
		if (GUILayout.Button("+ Helicopter"))
		{
			PlayerData.Current.CreateUnit<Helicopter>(1);
		}
		GUILayout.Label("  Region:");
		if (GUILayout.Button("Capture districts") && Region.Current != null)
		{
			// Unlike Shift+F7, this captures every district of the region through
			// District.Capture.
			Array.ForEach<District>(Region.Current.Districts, delegate(District district)
			{
				district.Capture();
			});
		}
		if (GUILayout.Button("Max reputation") && Region.Current != null)
		{
			Region.Current.CurrentReputation = Region.Current.MaximumReputation;
		}
		if (GUILayout.Button("End Month") && Region.Current != null)
		{
			RegionController.Instance.EndMonth(true);
		}
		GUILayout.Label("  Resources:");
		if (GUILayout.Button(" Add additional members (1000)"))
		{
			Reputation.AdditionalReputation += 1000;
		}
		// Every entry in DalneRia.Mission.Missions is completed with a Good rating, however many
		// there are.
		if (GUILayout.Button(" Complete all 11 missions."))
		{
			int missionCount = DalneRia.Mission.Missions.Length;
			for (int missionIndex = 0; missionIndex < missionCount; missionIndex++)
			{
				DalneRia.Mission.Missions[missionIndex].Complete(DalneRia.Mission.Rating.Good);
			}
		}
		GUILayout.Space(10);
		if (GUILayout.Button("Close menu"))
		{
			// Hides the menu the same way F9 does.
			debugEnabled = false;
		}
		GUILayout.EndArea();
	}
}
