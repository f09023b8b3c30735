/*
 * Wires eight child buttons, found by the names EN, FR, IT, ES, TR, RU, PL and NL, to language
 * switching. Each click handler compares its code with Language.CurrentLanguage. Only when they
 * differ does it switch the language and reload the current scene through LoadingController, so
 * clicking the language already in use does nothing. Handlers are added in Awake and removed in
 * OnDestroy, one for one.
 */
using UnityEngine;

public class SerialLanguageButtons : MonoBehaviour {
    private UIButton _enButton;
    private UIButton _frButton;
    private UIButton _itButton;
    private UIButton _esButton;
    private UIButton _trButton;
    private UIButton _ruButton;
    private UIButton _plButton;
    private UIButton _nlButton;

    /// <summary>
    /// All eight lookups must succeed before RegisterEventHandlers, which reads onClick on each
    /// button without a null check.
    /// </summary>
    private void Awake() {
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

    private void OnDestroy() {
        UnregisterEventHandlers();
    }

    /// <summary>
    /// Each button gets its own handler; adding a language means a new field, a lookup, an Add
    /// here, a Remove below and a matching handler.
    /// </summary>
    private void RegisterEventHandlers() {
        EventDelegate.Add(_enButton.onClick, OnENClicked);
        EventDelegate.Add(_frButton.onClick, OnFRClicked);
        EventDelegate.Add(_itButton.onClick, OnITClicked);
        EventDelegate.Add(_esButton.onClick, OnESClicked);
        EventDelegate.Add(_trButton.onClick, OnTRClicked);
        EventDelegate.Add(_ruButton.onClick, OnRUClicked);
        EventDelegate.Add(_plButton.onClick, OnPLClicked);
        EventDelegate.Add(_nlButton.onClick, OnNLClicked);
    }

    /// <summary>
    /// Removes exactly the delegates added in RegisterEventHandlers.
    /// </summary>
    private void UnregisterEventHandlers() {
        EventDelegate.Remove(_enButton.onClick, OnENClicked);
        EventDelegate.Remove(_frButton.onClick, OnFRClicked);
        EventDelegate.Remove(_itButton.onClick, OnITClicked);
        EventDelegate.Remove(_esButton.onClick, OnESClicked);
        EventDelegate.Remove(_trButton.onClick, OnTRClicked);
        EventDelegate.Remove(_ruButton.onClick, OnRUClicked);
        EventDelegate.Remove(_plButton.onClick, OnPLClicked);
        EventDelegate.Remove(_nlButton.onClick, OnNLClicked);
    }

    private void OnENClicked() {
        // The guard skips the scene reload when the chosen language is already active.
        if (Language.CurrentLanguage() != LanguageCode.EN) {
            Language.SwitchLanguage(LanguageCode.EN);
            // Reloads whatever scene is loaded now, by name, after the language switch.
            LoadingController.LoadScene(Application.loadedLevelName, true);
        }
    }

    private void OnFRClicked() {
        if (Language.CurrentLanguage() != LanguageCode.FR) {
            Language.SwitchLanguage(LanguageCode.FR);
            LoadingController.LoadScene(Application.loadedLevelName, true);
        }
    }

    private void OnITClicked() {
        if (Language.CurrentLanguage() != LanguageCode.IT) {
            Language.SwitchLanguage(LanguageCode.IT);
            LoadingController.LoadScene(Application.loadedLevelName, true);
        }
    }

    private void OnESClicked() {
        if (Language.CurrentLanguage() != LanguageCode.ES) {
            Language.SwitchLanguage(LanguageCode.ES);
            LoadingController.LoadScene(Application.loadedLevelName, true);
        }
    }

    private void OnTRClicked() {
        if (Language.CurrentLanguage() != LanguageCode.TR) {
            Language.SwitchLanguage(LanguageCode.TR);
            LoadingController.LoadScene(Application.loadedLevelName, true);
        }
    }

    private void OnRUClicked() {
        if (Language.CurrentLanguage() != LanguageCode.RU) {
            Language.SwitchLanguage(LanguageCode.RU);
            LoadingController.LoadScene(Application.loadedLevelName, true);
        }
    }

    private void OnPLClicked() {
        if (Language.CurrentLanguage() != LanguageCode.PL) {
            Language.SwitchLanguage(LanguageCode.PL);
            LoadingController.LoadScene(Application.loadedLevelName, true);
        }
    }

    private void OnNLClicked() {
        if (Language.CurrentLanguage() != LanguageCode.NL) {
            Language.SwitchLanguage(LanguageCode.NL);
            LoadingController.LoadScene(Application.loadedLevelName, true);
        }
    }
}
