/*
 * Tracks whether the game is in the menu, a region or a mission, and loads the matching scene when
 * that state is changed. The starting state is read from the loaded scene's name in Awake. Setting
 * GameState starts a scene load through LoadingController, while ForceGameState only records the
 * value. A new game either starts at once or, when player data already exists, after the player
 * confirms a dialogue.
 */
using System.Linq;
using DalneRia;
using UnityEngine;

public class GameManager : MonoSingleton<GameManager>
{
   public enum State
   {
      None = -1,
      Menu = 0,
      Region = 1,
      Mission = 2
   }
   private const string PartMenuSceneName = "_Menu";
   private const string PartRegionSceneName = "Region";

   /// <summary>
   /// The checks run in this order, so a scene name containing both parts counts as Menu. Any scene
   /// name matching neither part counts as Mission.
   /// </summary>
   private static State GetSceneState()
   {
      string sceneName = Application.loadedLevelName;

      if (sceneName.Contains(PartMenuSceneName))
         return State.Menu;

      if (sceneName.Contains(PartRegionSceneName))
         return State.Region;

      return State.Mission;
   }
   
   #region Fields
   private State _gameState;
   #endregion
   #region Properties
   public State GameState
   {
      get { return _gameState; }
      set
      {
         // ChangeState runs before the field is written, so during the load request _gameState
         // still holds the previous state.
         if (value == _gameState) return;
         
         ChangeState(value);
         _gameState = value;
      }
   }
   #endregion
   #region Methods
   protected override void Awake()
   {
      base.Awake();
      _gameState = GetSceneState();
   }
   
   void OnLevelWasLoaded()
   {
      // Timer.TimeScale is left unchanged only in the Region state.
      if (_gameState != State.Region)
         Timer.TimeScale = 1;
   }

   private void ChangeState(State next)
   {
      // Region loads go without the loading screen, while Mission and Menu loads show it.
      bool showLoadingScreen = next == State.Mission || next == State.Menu;
   
      if (next == State.Mission)
      {
         DalneRia.Mission.Scenery scenery = DalneRia.Mission.CurrentMission.MissionScenery;
         LoadingController.LoadMissionScene(scenery, showLoadingScreen);
      }
      else if (next == State.Region)
      {
         LoadingController.LoadScene(Region.Current.SceneName, showLoadingScreen);
      }
      else
      {
         // Going back to the menu clears the current region.
         Region.Current = null;
         LoadingController.LoadScene(LoadingController.Scene.Menu, showLoadingScreen);
      }
   }

   void GameStarted(bool state)
   {
      // A false answer from the dialogue does nothing; true replaces the player data and loads the
      // first mission in the list.
      if (!state)
         return;
      
      PlayerData.CreateNewData();
      StartFirstMission();
   }
   
   void StartFirstMission()
   {
      DalneRia.Mission.CurrentMission = DalneRia.Mission.Missions.First();
      GameState = State.Mission;
   }

   public void ForceGameState(State state)
   {
      _gameState = state;
   }
   
   public void NewGame()
   {
      if (PlayerData.Current != null)
      {
         string sheet = LocalizationSheets.Get(LocalizationSheets.Sheet.PopUpTexts);
         var desc = Language.Get("NEW_GAME_INFO", sheet);
         PromptHolder.CreateDialogue(Language.Get("NEW_GAME_TITLE", sheet), desc, GameStarted, -1f);
      }
      else
      {
         GameStarted(true);
      }
   }
   #endregion
}
