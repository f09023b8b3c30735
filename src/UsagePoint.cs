/*
 * Single usage marker whose Value child sprite Toggle shows or hides by setting its alpha.
 */
using UnityEngine;

public class UsagePoint : MonoBehaviour 
{
	private UISprite _value; 

	private void Awake() 
	{
		_value = transform.FindComponent<UISprite>("Value");
		
		if(!Toolkit.AreAllAttributesNotNull(_value))
			Debug.LogError("Unable to find a component");
	}
	
	public void Toggle(bool state)
	{
		_value.alpha = state ? 1 : 0;
	}
}
