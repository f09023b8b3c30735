/*
 * Plays the configured UI sound through MusicManager when this widget receives OnClick.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class UISound : MonoBehaviour
{
	public MusicManager.Sound	sound;

	void OnClick()
	{
		MonoSingleton<MusicManager>.Instance.PlayUISound( sound );
	}
}
