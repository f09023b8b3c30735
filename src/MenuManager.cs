/*
 * Keeps the menu state as static data and turns arrow/WASD keys and right clicks into moves
 * between menu screens and between owned buildings. Setting MenuState raises StateChanged before
 * storing the value. It then may start a new game, shows the manage tutorial on Overview and
 * rechecks available buildings. ForceState stores the value and raises the event without those
 * side effects. A building selection is accepted only in Upgrade, and selecting from Overview
 * first switches to Upgrade. Update ignores all shortcuts while any prompt, options, help, save or
 * load screen is open.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MenuManager : MonoBehaviour
{
	public enum State
	{
		Main = 0,
		Game = 1,
		Overview = 2,
		Upgrade = 3,
		Mission = 4,
		Region = 5,
		End = 6,
		Credits = 7
	}
	
	private static State _state = State.Main;
	public static event Action<State> StateChanged;
	public static State MenuState
	{
		get
		{
			return _state;
		}
		
		set
		{
			// Subscribers see the new value while _state still holds the old one, because the
			// event fires before the assignment.
			if(StateChanged != null)
				StateChanged(value);
			_state = value;
			
 			CheckStartGame(value);
			CheckTutorials(value);
			
			Building.CheckAvailableBuildings();
		}
	}
	
	private static Building.Type _selectedBuilding;
	public static event Action<Building.Type> SelectedBuildingChanged;
	public static Building.Type SelectedType
	{
		get
		{
			return _selectedBuilding;
		}
		
		set
		{
			// From Overview the selection first moves the menu to Upgrade. In any state other than
			// Upgrade the value is dropped and no event fires.
			if(MenuState == State.Overview)
				MenuState = State.Upgrade;
			if(MenuState != State.Upgrade)
				return;
			
			_selectedBuilding = value;
			if(SelectedBuildingChanged != null)
				SelectedBuildingChanged(value);
		}
	}
	
	public static State PreviousState
	{
		get
		{
			// Fixed back-map: e.g. Upgrade goes to Overview, Overview to Game and Game to Main.
			// Main maps to itself, so Down at Main still reruns the setter's event and side
			// effects.
			switch(_state)
			{
				case State.Game: return State.Main;
				case State.Credits: return State.Main;
				case State.Overview: return State.Game;
				case State.Mission: return State.Game;
				case State.Region: return State.Game;
				case State.Upgrade: return State.Overview;
				case State.End: return State.Overview;
				default: return _state;
			}
		}
	}
	
	public static State NextState
	{
		get
		{
			// Forward moves exist only from Main to Game and from Game to Overview; every other
			// state maps to itself.
			switch(_state)
			{
				case State.Main: return State.Game;
				case State.Game: return State.Overview;
				default: return _state;
			}
		}
	}
	
	public static void ForceState(State state)
	{
		_state = state;
		if(StateChanged != null)
				StateChanged(_state);	
	}
	
	void Start()
	{
		InitializeState();
	}
	
	void InitializeState()
	{
		// With player data already loaded the menu opens straight into Game; otherwise it opens
		// into Main.
		MenuState = PlayerData.Current == null ? State.Main : State.Game;
	}
	
	static void CheckStartGame(State state)
	{
		if(state == State.Game && PlayerData.Current == null)
		{
			GameManager.Instance.NewGame();
		}
	}
	
	static void CheckTutorials(State state)
	{
		switch(state)
		{
			case State.Overview: ManageStateTutorial(); break;
		}

	}
	
	private static IEnumerable<Building.Type> AllTypes
    {
        get
        {
            foreach (Building.Type type in Enum.GetValues(typeof(Building.Type)))
            {
                yield return type;
            }
        }
    }
	
	static void ManageStateTutorial()
	{
		Tutorial.ShowTutorial(Tutorial.Type.Manage, true);
	}

	// selection
	void SelectNextBuilding()
	{
		// Scans toward lower indices for an owned building, then wraps from the end. E.g. with
		// owned buildings at 1 and 4 and current index 1, the first loop finds nothing and the
		// second selects 4. Nothing happens if the selected type is not in the list.
		int currentIndex = Building.Buildings.FindIndex(obj => obj.BuildingType == _selectedBuilding);
		if(currentIndex >= 0)
		{
			for(int i = currentIndex - 1; i >= 0; i--)
			{
				if(Building.Buildings[i].BuildingState == Building.State.Owned)
				{
					SelectedType = Building.Buildings[i].BuildingType;
					return;
				}
			}
			
			// The wrap-around scan includes currentIndex, so a single owned building simply stays
			// selected.
			for(int i = Building.Buildings.Count - 1; i >= currentIndex; i--)
			{
				if(Building.Buildings[i].BuildingState == Building.State.Owned)
				{
					SelectedType = Building.Buildings[i].BuildingType;
					return;
				}
			}
		}
	}
	
	void SelectPreviousBuilding()
	{
		// Mirror of SelectNextBuilding: scans toward higher indices, then wraps from index 0 up to
		// and including the current one.
		int currentIndex = Building.Buildings.FindIndex(obj => obj.BuildingType == _selectedBuilding);
		if(currentIndex >= 0)
		{
			for(int i = currentIndex + 1; i < Building.Buildings.Count; i++)
			{
				if(Building.Buildings[i].BuildingState == Building.State.Owned)
				{
					SelectedType = Building.Buildings[i].BuildingType;
					return;
				}
			}
			
			for(int i = 0; i <= currentIndex; i++)
			{
				if(Building.Buildings[i].BuildingState == Building.State.Owned)
				{
					SelectedType = Building.Buildings[i].BuildingType;
					return;
				}
			}
		}
	}

	void Update()
	{
		// avoid triggering shortcuts while a GUI is open
		if(Prompt.PromptOpen || OptionsMenu.OptionsOpen || HelpScreen.IsOpen || SaveGameSystem.GUI.SaveMenu.IsOpen || SaveGameSystem.GUI.LoadMenu.IsOpen)
			return;

		// switch through states
		if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
		{
			MenuState = NextState;
		}
		
		if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
		{
			MenuState = PreviousState;
		}

		// building selection shortcuts
		if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
		{
			SelectNextBuilding();
		}
		
		if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
		{
			SelectPreviousBuilding();
		}
		
		// A right click acts like the Down key.
		if(Input.GetKeyDown(KeyCode.Mouse1))
		{
			MenuState = PreviousState;
		}
	}
}
