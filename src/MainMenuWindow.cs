using System;

using UnityEngine;

/// <summary>
/// This class handles the main menu.
/// </summary>
public class MainMenuWindow : MenuWindow
{
    public static event Action OptionsClicked;

    /// <summary>
    /// A game counts as running when player data exists. This controls whether Resume and Save are
    /// visible.
    /// </summary>
    private static bool GameActive { get { return PlayerData.Current != null; } }

    private UIGrid _buttonGrid;
    private UIButton _resumeButton;
    private UIButton _startButton;
    private UIButton _saveButton;
    private UIButton _loadButton;
    private UIButton _optionsButton;
    private UIButton _creditsButton;
    private UIButton _quitButton;
    private UIButton _enButton;
    private UIButton _frButton;
    private UIButton _itButton;
    private UIButton _esButton;
    private UIButton _trButton;
    private UIButton _ruButton;
    private UIButton _plButton;
    private UIButton _nlButton;

    /// <summary>
    /// base.Awake runs first so the MenuWindow setup is in place before the buttons are looked up
    /// and wired.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        _resumeButton = transform.FindComponent<UIButton>("Resume");
        _startButton = transform.FindComponent<UIButton>("Start");
        _saveButton = transform.FindComponent<UIButton>("Save");
        _loadButton = transform.FindComponent<UIButton>("Load");
        _optionsButton = transform.FindComponent<UIButton>("Options");
        _creditsButton = transform.FindComponent<UIButton>("Credits");
        _quitButton = transform.FindComponent<UIButton>("Quit");
        _buttonGrid = transform.FindComponent<UIGrid>("Grid");
        // Language buttons, one per LanguageCode. The names must match child object names.
        _enButton = transform.FindComponent<UIButton>("EN");
        _frButton = transform.FindComponent<UIButton>("FR");
        _itButton = transform.FindComponent<UIButton>("IT");
        _esButton = transform.FindComponent<UIButton>("ES");
        _trButton = transform.FindComponent<UIButton>("TR");
        _ruButton = transform.FindComponent<UIButton>("RU");
        _plButton = transform.FindComponent<UIButton>("PL");
        _nlButton = transform.FindComponent<UIButton>("NL");

        RegisterEventHandlers();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Removes every handler added in RegisterEventHandlers, so both lists must stay in step.
        UnregisterEventHandlers();
    }

    private void RegisterEventHandlers()
    {
        EventDelegate.Add(_resumeButton.onClick, OnResumeClicked);
        EventDelegate.Add(_startButton.onClick, OnStartGameClicked);
        EventDelegate.Add(_saveButton.onClick, OnSaveGameClicked);
        EventDelegate.Add(_loadButton.onClick, OnLoadGameClicked);
        EventDelegate.Add(_optionsButton.onClick, OnOptionsClicked);
        EventDelegate.Add(_creditsButton.onClick, OnCreditsClicked);
        EventDelegate.Add(_quitButton.onClick, OnQuitClicked);
        EventDelegate.Add(_enButton.onClick, OnENClicked);
        EventDelegate.Add(_frButton.onClick, OnFRClicked);
        EventDelegate.Add(_itButton.onClick, OnITClicked);
        EventDelegate.Add(_esButton.onClick, OnESClicked);
        EventDelegate.Add(_trButton.onClick, OnTRClicked);
        EventDelegate.Add(_ruButton.onClick, OnRUClicked);
        EventDelegate.Add(_plButton.onClick, OnPLClicked);
        EventDelegate.Add(_nlButton.onClick, OnNLClicked);
    }

    private void UnregisterEventHandlers()
    {
        EventDelegate.Remove(_resumeButton.onClick, OnResumeClicked);
        EventDelegate.Remove(_startButton.onClick, OnStartGameClicked);
        EventDelegate.Remove(_saveButton.onClick, OnSaveGameClicked);
        EventDelegate.Remove(_loadButton.onClick, OnLoadGameClicked);
        EventDelegate.Remove(_optionsButton.onClick, OnOptionsClicked);
        EventDelegate.Remove(_creditsButton.onClick, OnCreditsClicked);
        EventDelegate.Remove(_quitButton.onClick, OnQuitClicked);
        EventDelegate.Remove(_enButton.onClick, OnENClicked);
        EventDelegate.Remove(_frButton.onClick, OnFRClicked);
        EventDelegate.Remove(_itButton.onClick, OnITClicked);
        EventDelegate.Remove(_esButton.onClick, OnESClicked);
        EventDelegate.Remove(_trButton.onClick, OnTRClicked);
        EventDelegate.Remove(_ruButton.onClick, OnRUClicked);
        EventDelegate.Remove(_plButton.onClick, OnPLClicked);
        EventDelegate.Remove(_nlButton.onClick, OnNLClicked);
    }

    /// <summary>
    /// Re-evaluated on each Show, because a game may have started or ended since the menu was last
    /// shown.
    /// </summary>
    private void UpdateButtons()
    {
        _resumeButton.gameObject.SetActive(GameActive);
        _saveButton.gameObject.SetActive(GameActive);
    }

    public override void Show()
    {
        UpdateButtons();

        // Hidden buttons would leave gaps, so the grid is told to lay out the remaining buttons
        // again.
        _buttonGrid.repositionNow = true;

        base.Show();
    }

    /// <summary>
    /// Event handler for the resume button. Resumes the game.
    /// </summary>
    private void OnResumeClicked()
    {
        MenuManager.MenuState = MenuManager.State.Game;
    }

    /// <summary>
    /// Event handler for the start game button. Starts a new game.
    /// </summary>
    private void OnStartGameClicked()
    {
        GameManager.Instance.NewGame();
    }

    /// <summary>
    /// Event handler for the save game button. 
    /// Shows the save menu where a player can save his game.
    /// </summary>
    private void OnSaveGameClicked()
    {
        // The window is parented to this menu's parent so it sits beside the main menu rather than
        // inside it.
        SaveGameSystem.GUI.SaveMenu.Open(transform.parent);
    }

    /// <summary>
    /// Event handler for the load game button.
    /// Shows the load menu where a player can load a saved game.
    /// </summary>
    private void OnLoadGameClicked()
    {
        SaveGameSystem.GUI.LoadMenu.Open(transform.parent);
    }

    /// <summary>
    /// Event handler for the options button.
    /// Shows the options menu.
    /// </summary>
    private void OnOptionsClicked()
    {
        // The menu does not open options itself; it only raises this event, and nothing happens
        // without a subscriber.
        if (OptionsClicked != null)
        {
            OptionsClicked();
        }
    }

    /// <summary>
    /// Event handler for the credits button.
    /// Shows the credits window.
    /// </summary>
    private void OnCreditsClicked()
    {
        MenuManager.MenuState = MenuManager.State.Credits;
    }

    /// <summary>
    /// Event handler for the quit button. 
    /// Quits the application.
    /// </summary>
    private void OnQuitClicked()
    {
        ApplicationManager.Quit();
    }

    /// <summary>
    /// Event handler for the english button.
    /// Switches the language to English.
    /// </summary>
    private void OnENClicked()
    {
        // Skipped when the language is already active, to avoid reloading the scene for nothing.
        // Switching reloads the menu scene so every text is fetched again in the new language. The
        // other language handlers follow the same pattern.
        if (Language.CurrentLanguage() != LanguageCode.EN)
        {
            Language.SwitchLanguage(LanguageCode.EN);
            LoadingController.LoadScene(LoadingController.Scene.Menu, true);
        }
    }

    /// <summary>
    /// Event handler for the french button.
    /// Switches the language to French.
    /// </summary>
    private void OnFRClicked()
    {
        if (Language.CurrentLanguage() != LanguageCode.FR)
        {
            Language.SwitchLanguage(LanguageCode.FR);
            LoadingController.LoadScene(LoadingController.Scene.Menu, true);
        }
    }

    /// <summary>
    /// Event handler for the italian button.
    /// Switches the language to Italian.
    /// </summary>
    private void OnITClicked()
    {
        if (Language.CurrentLanguage() != LanguageCode.IT)
        {
            Language.SwitchLanguage(LanguageCode.IT);
            LoadingController.LoadScene(LoadingController.Scene.Menu, true);
        }
    }

    /// <summary>
    /// Event handler for the spanish button.
    /// Switches the language to Spanish.
    /// </summary>
    private void OnESClicked()
    {
        if (Language.CurrentLanguage() != LanguageCode.ES)
        {
            Language.SwitchLanguage(LanguageCode.ES);
            LoadingController.LoadScene(LoadingController.Scene.Menu, true);
        }
    }

    /// <summary>
    /// Event handler for the turkish button.
    /// Switches the language to Turkish.
    /// </summary>
    private void OnTRClicked()
    {
        if (Language.CurrentLanguage() != LanguageCode.TR)
        {
            Language.SwitchLanguage(LanguageCode.TR);
            LoadingController.LoadScene(LoadingController.Scene.Menu, true);
        }
    }

    /// <summary>
    /// Event handler for the russian button.
    /// Switches the language to Russian.
    /// </summary>
    private void OnRUClicked()
    {
        if (Language.CurrentLanguage() != LanguageCode.RU)
        {
            Language.SwitchLanguage(LanguageCode.RU);
            LoadingController.LoadScene(LoadingController.Scene.Menu, true);
        }
    }

    /// <summary>
    /// Event handler for the polish button.
    /// Switches the language to Polish.
    /// </summary>
    private void OnPLClicked()
    {
        if (Language.CurrentLanguage() != LanguageCode.PL)
        {
            Language.SwitchLanguage(LanguageCode.PL);
            LoadingController.LoadScene(LoadingController.Scene.Menu, true);
        }
    }

    /// <summary>
    /// Event handler for the dutch button.
    /// Switches the language to Dutch.
    /// </summary>
    private void OnNLClicked()
    {
        if (Language.CurrentLanguage() != LanguageCode.NL)
        {
            Language.SwitchLanguage(LanguageCode.NL);
            LoadingController.LoadScene(LoadingController.Scene.Menu, true);
        }
    }
}
