/*
 * Shows its game object only while the menu is in activeState. It subscribes from Awake to
 * OnDestroy, so it keeps hearing state changes while inactive.
 */
using UnityEngine;

public class MenuStateButton : MonoBehaviour
{
	public MenuManager.State activeState;
	
	protected virtual void Awake()
	{
		MenuManager.StateChanged += OnStateChanged;
	}
	
	protected virtual void OnDestroy()
	{
		MenuManager.StateChanged -= OnStateChanged;
	}
	
	protected virtual void OnStateChanged(MenuManager.State state)
	{
		gameObject.SetActive(state == activeState);
	}
}
