/*
 * Renders the scene once at startup from the centre of a renderer's bounds into a new cubemap,
 * then sets it as the "_Cube" texture on each listed material that has that property, using a
 * temporary camera that is destroyed after rendering.
 */
using UnityEngine;


public class GenerateCubemap : MonoBehaviour {
	
	/// <summary>
	/// Each value k gives a face size of 2^(4+k), e.g. _128x128 = 3 gives 2^7 = 128.
	/// </summary>
	public enum CubemapResolution { _16x16 = 0, _32x32, _64x64, _128x128, _256x256, _512x512, _1024x1024, _2048x2048 }
	
	public Material[] materials;
	public Renderer rend;
	
	public CubemapResolution cubemapResolution = CubemapResolution._128x128;
	/// <summary>
	/// -1 sets every bit, so all layers are rendered by default.
	/// </summary>
	public LayerMask reflectLayers = -1;
	
	void Start () { GenerateCubemapOnObject (); }
	
	void GenerateCubemapOnObject () {
		
		// Calculate resolution
		int cubemapSize = (int) Mathf.Pow(2, 4 + (int) cubemapResolution);
		
		// Create temporal cubemap camera
		GameObject go = new GameObject ("CubemapCamera", typeof(Camera));
		go.camera.transform.position = rend.bounds.center;
		go.camera.transform.rotation = Quaternion.identity;
		
		// Setup camera
		go.camera.cullingMask = reflectLayers;
		go.camera.nearClipPlane = 0.01f;
		
		// Render to cubeMap
		Cubemap cubemap = new Cubemap (cubemapSize, TextureFormat.ARGB32, false);
      	go.camera.RenderToCubemap (cubemap);
		
		// Destroy temporal objects
		Destroy (go);
      	
		// Assign to material
		foreach(Material material in materials)
		{
			// Materials whose shader lacks "_Cube" are skipped.
			if(material.HasProperty("_Cube"))
				material.SetTexture ("_Cube", cubemap);
		}
	}
}
