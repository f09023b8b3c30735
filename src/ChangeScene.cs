/*
 * Loads the scene named by sceneName after timeOut seconds, or at once when the left mouse button
 * or Escape is pressed.
 */
using UnityEngine;
using System.Collections;

public class ChangeScene : MonoBehaviour {
	public Object scene;

	[HideInInspector]
	public string sceneName;

	public int timeOut = 7;

	IEnumerator Start() {
		yield return new WaitForSeconds (timeOut);
		Application.LoadLevel (sceneName);
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel (sceneName);
		}
	}
}
