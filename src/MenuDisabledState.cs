/*
 * Deactivates its object in the chosen disabled state, in Credits, and whenever the game is not in
 * its menu state, and activates it in every other menu state.
 */
using UnityEngine;

public class MenuDisabledState: MonoBehaviour
{
	public MenuManager.State disabledState;
	
	private void Awake()
	{
		MenuManager.StateChanged += OnStateChanged;
	}
	
	private void OnDestroy()
	{
		MenuManager.StateChanged -= OnStateChanged;
	}
	
	private void OnStateChanged(MenuManager.State state)
	{
		gameObject.SetActive(state != disabledState && state != MenuManager.State.Credits && GameManager.Instance.GameState == GameManager.State.Menu);
	}
}
