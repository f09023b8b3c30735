using UnityEngine;
namespace Fragment.Utility
{
	/// <summary>
	/// GUITextureScaling.
	/// 
	/// Fits a GUITexture to the screen, centred, by its pixel inset: Stretch fills the screen,
	/// FitHeight and FitWidth keep the texture's aspect at the screen's height or width,
	/// TouchInside shows the whole texture and TouchOutside covers the whole screen. A texture
	/// without a size is stretched.
	/// </summary>
	public static class GUITextureScaling
	{
		public static void Scale(GUITexture guiTexture, ScalingMode scaling)
		{
			float screenWidth = Screen.width;
			float screenHeight = Screen.height;
			float width = screenWidth;
			float height = screenHeight;
			Texture texture = guiTexture.texture;
			if (texture != null && texture.width > 0 && texture.height > 0)
			{
				float widthScale = screenWidth / texture.width;
				float heightScale = screenHeight / texture.height;
				float scale = 1.0f;
				switch (scaling)
				{
				case ScalingMode.FitHeight:
					scale = heightScale;
					break;
				case ScalingMode.FitWidth:
					scale = widthScale;
					break;
				case ScalingMode.TouchInside:
					scale = Mathf.Min(widthScale, heightScale);
					break;
				case ScalingMode.TouchOutside:
					scale = Mathf.Max(widthScale, heightScale);
					break;
				}
				if (scaling != ScalingMode.Stretch)
				{
					width = texture.width * scale;
					height = texture.height * scale;
				}
			}
			guiTexture.transform.localScale = Vector3.zero;
			guiTexture.transform.localPosition = new Vector3(0.5f, 0.5f, guiTexture.transform.localPosition.z);
			guiTexture.pixelInset = new Rect(-width * 0.5f, -height * 0.5f, width, height);
		}
	}
}
