/*
 * Rescales the attached GUITexture every frame, in the editor as well as in play, using the chosen
 * scaling mode.
 */
using UnityEngine;
using Fragment.Utility;

namespace Fragment
{
	[RequireComponent(typeof(GUITexture))]
	[ExecuteInEditMode]
	public class ScalingTest : MonoBehaviour
	{
		public ScalingMode scaling;
	
		
		void Update()
		{
			GUITextureScaling.Scale(guiTexture, scaling);
		}
	}
}
