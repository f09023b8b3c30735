/*
 * Shows the assigned movie on this object's GUITexture, scaled by the chosen mode, and plays the
 * movie's audio track through the attached AudioSource at start.
 */
using UnityEngine;
using Fragment.Utility;

[RequireComponent (typeof (GUITexture))]
[RequireComponent (typeof (AudioSource))]
public class LoadAndPlayVideo : MonoBehaviour {
	public MovieTexture path;
	public ScalingMode scaling;
	
	void Start() {
		PlayVideo (path);
	}
	
	void PlayVideo(MovieTexture movieTexture) {
		guiTexture.texture = movieTexture;
		GUITextureScaling.Scale (guiTexture, scaling);

		audio.clip = movieTexture.audioClip;
		movieTexture.Play();
		audio.Play();
	}
}
