/*
 * Slides an options panel in from the left and back out while a fade panel dims and blocks the
 * screen, and saves the gameplay, audio and graphics options on Apply. Every trigger goes through
 * ToggleMenu: Escape, the three buttons, and the OptionsButton and MainMenuWindow events.
 * ToggleMenu flips _enabled and starts the fade and slide tweens. SetActivity then copies _enabled
 * into OptionsOpen, the fade collider, the quit button and the panel's alpha.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class OptionsMenu : MonoBehaviour
{
	/// <summary>
	/// Written only by SetActivity, so it turns true as the show tween starts and false only when
	/// the hide tween ends.
	/// </summary>
	public static bool OptionsOpen = false;
	
	GameplayOptions _gameplayOptions;
	AudioOptions _audioOptions;
	GraphicsOptions _graphicsOptions;
	
	UIPanel _panel;
	UIPanel _fadePanel;
	Collider _fadeCollider;
	UIButton _apply;
	UIButton _cancel;
	UIButton _quit;
	UISprite _background;
	
	bool _enabled;
	
	TweenParms _showParms;
	TweenParms _hideParms;
	TweenParms _fadeParms;
	
	/// <summary>
	/// hideSpeed is read on every toggle, but hideEasing is copied into the tween parameters only
	/// in Init, so later changes to it have no effect.
	/// </summary>
	public float hideSpeed = 0.5f;
	public EaseType hideEasing = EaseType.EaseOutCirc;
	
	/// <summary>
	/// FindComponents must run first, because Init and RegisterEventHandlers read the fields it
	/// sets.
	/// </summary>
	void Awake()
	{
		FindComponents();
		Init();
		RegisterEventHandlers();
	}
	
	void Start()
	{
		GameplaySettingManager.Initialize();
		AudioSettingsManager.Initialize();
		GraphicsSettingsManager.Initialize();
	}
	
	void OnDestroy()
	{		
		UnregisterEventHandlers();
	}
	
	void Init()
	{
		Vector3 initialTransform = _panel.transform.localPosition; //Preserver the panel to put it in its "place"
		// For example, a background 800 wide gives a hidden position of (-800, 0, 0).
		Vector3 hideTransform = new Vector3(-_background.width, 0f, 0f); //"X" offset to "hide" the _panel from view
		
		_showParms = new TweenParms();
		_showParms.OnStart(SetActivity);
		_showParms.Prop("localPosition", initialTransform);
		_showParms.Ease(hideEasing);
		_showParms.UpdateType(UpdateType.TimeScaleIndependentUpdate);
		
		_hideParms = new TweenParms();
		// The hide tween calls SetActivity when it completes rather than when it starts, so the
		// panel stays visible and OptionsOpen stays true until the panel has slid away.
		_hideParms.OnComplete(SetActivity);
		_hideParms.Prop("localPosition", hideTransform);
		_hideParms.Ease(hideEasing);
		_hideParms.UpdateType(UpdateType.TimeScaleIndependentUpdate);
		
		_fadeParms = new TweenParms();
		_fadeParms.Ease(EaseType.Linear);
		_fadeParms.UpdateType(UpdateType.TimeScaleIndependentUpdate);
		
		//Reset menu
		_panel.transform.localPosition = hideTransform;
		_fadePanel.alpha = 0f;
		_enabled = false;
		
		SetActivity();
	}
	
	void FindComponents()
	{
		_gameplayOptions = GetComponentInChildren<GameplayOptions>();
		_graphicsOptions = GetComponentInChildren<GraphicsOptions>();
		_audioOptions = GetComponentInChildren<AudioOptions>();

		_panel = transform.FindComponent<UIPanel>("Panel", false);
		_background = transform.FindComponent<UISprite>("Background", false);
		_fadePanel = transform.FindComponent<UIPanel>("Fade", false);
		_fadeCollider = _fadePanel.gameObject.collider;
		_apply = transform.FindComponent<UIButton>("ApplyOptions", false);
		_cancel = transform.FindComponent<UIButton>("CancelOptions", false);
		_quit = transform.FindComponent<UIButton>("QuitGame", false);
	}
	
	void RegisterEventHandlers()
	{
		EventDelegate.Add(_apply.onClick, OnApplyClick);
		EventDelegate.Add(_cancel.onClick, OnCancelClick);
		EventDelegate.Add(_quit.onClick, OnQuitClick);
		
		OptionsButton.ButtonPressed += ToggleMenu;
		MainMenuWindow.OptionsClicked += ToggleMenu;
	}
	
	void UnregisterEventHandlers()
	{
		EventDelegate.Remove(_apply.onClick, OnApplyClick);
		EventDelegate.Remove(_cancel.onClick, OnCancelClick);
		EventDelegate.Remove(_quit.onClick, OnQuitClick);
		
		OptionsButton.ButtonPressed -= ToggleMenu;
		MainMenuWindow.OptionsClicked -= ToggleMenu;
	}
	
	void OnApplyClick()
	{
		ToggleMenu();
		
		//Save all settings
		_gameplayOptions.SaveSettings();
		_audioOptions.SaveSettings();
		_graphicsOptions.SaveSettings();
	}
	
	void OnCancelClick()
	{
		ToggleMenu();
	}
	
	void OnQuitClick()
	{
		// The menu closes before the quit dialogue opens; QuitGame receives the dialogue's answer
		// and quits only on true.
		ToggleMenu();
		
		string sheet = LocalizationSheets.Get(LocalizationSheets.Sheet.PopUpTexts);
		PromptHolder.CreateDialogue
		(
			Language.Get("QUIT_GAME_TITLE",sheet), 
			Language.Get("QUIT_GAME_INFO",sheet),
			QuitGame
		);
	}
	
	void QuitGame(bool state)
	{
		if(!state)
		{
			return;
		}
		
		ApplicationManager.Quit();
	}
	
	void Update()
	{
		// Escape is ignored while Prompt.PromptOpen is true, so it cannot toggle the menu behind
		// an open prompt.
		if((Input.GetKeyDown(KeyCode.Escape)) && !Prompt.PromptOpen)
        {
            ToggleMenu();
        }
    }
	
	void ToggleMenu()
	{
		//If the panel is midway through a hide/show animation just ignore this message
		if(Holoville.HOTween.HOTween.IsTweening(_panel.transform))
		{
			return;
		}
		
		// _enabled now holds the target state, which Fade, Show and Hide all read. A toggle that
		// arrives during a slide is dropped by the guard above, not reversed.
		_enabled = !_enabled;
		Fade();
		
		if(_enabled)
		{
			Show();
		}
		else
		{
			Hide();
		}
	}
	
	void SetActivity()
	{
        OptionsOpen = _enabled;
        _fadeCollider.enabled = _enabled;
		_quit.gameObject.SetActive(_enabled); //Only enable the panel once the window starts to show (Won't appear during hide)
		_panel.alpha = _enabled ? 1f : 0f; //Sometimes calling show/hide without letting the tween complete leads to panels being stuck as "visible"
	}
	
	void Show()
	{
		MonoSingleton<MusicManager>.Instance.PlayUISound(MusicManager.Sound.OpenPanel);
		// Off and on again, so the panels' OnEnable refresh their widgets from the kept settings.
		_panel.gameObject.SetActive(false);
		_panel.gameObject.SetActive(true);
		
		Holoville.HOTween.HOTween.To(_panel.transform, hideSpeed, _showParms);
		Timer.Pause(); //Pause timer while the options menu is open
	}
	
	void Hide()
	{
		MonoSingleton<MusicManager>.Instance.PlayUISound(MusicManager.Sound.ClosePanel);

        Holoville.HOTween.HOTween.To(_panel.transform, hideSpeed, _hideParms);
		// The timer resumes as soon as the hide starts, not when it ends.
		Timer.Resume();
    }
	
	void Fade()
	{
		// The alpha target is replaced on each call: 1 when opening and 0 when closing. The fade
		// always lasts 0.1 s, independent of hideSpeed.
		_fadeParms.Prop("alpha", _enabled ? 1f : 0f);
		Holoville.HOTween.HOTween.To(_fadePanel, 0.1f, _fadeParms);
	}
}
