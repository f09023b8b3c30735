/*
 * Each time it is enabled, the header label is set to onAlpha if new missions exist and to
 * offAlpha otherwise.
 */
using UnityEngine;

public class DalneRiaHeader : ModeHeader
{
	public float onAlpha = 1.0f;
	public float offAlpha = 0.2f;
	
	void OnEnable()
	{
		_label.alpha = DalneRia.Mission.HasNewMissions() ? onAlpha : offAlpha;
	}
}
