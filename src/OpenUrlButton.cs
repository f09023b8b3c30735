/*
 * When clicked, opens the url field with Application.OpenURL.
 */
using UnityEngine;

public class OpenUrlButton : MonoBehaviour
{
	public string url = string.Empty;
	
	void OnClick()
	{
		Application.OpenURL(url);
	}
}
