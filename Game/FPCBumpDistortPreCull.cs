/*
 * Supplies a refraction material with this camera's view of the scene. Start creates a helper
 * camera. Before each cull, OnPreCull moves the helper to this camera's pose and renders it. It
 * then copies the screen into a texture, optionally mirrors it, and binds it as _GrabTexture on
 * every listed renderer's shared material.
 */
using UnityEngine;
public class FPCBumpDistortPreCull : MonoBehaviour {
	private Texture2D tex;
	public Renderer[] renderers = new Renderer[2];
	/// <summary>
	/// At 1 the helper viewport and the texture match the full screen; at 2 both would shrink to
	/// half width and half height.
	/// </summary>
	private int quality = 1;
	private GameObject WaterCam;
	private int FarClipPlane = 1000;
	public bool flipHor;
	public bool flipVert;
	void Start()
	{
		tex = new Texture2D((Screen.width),(Screen.height),TextureFormat.RGB24,false);
		WaterCam = new GameObject("RefractCamera");
		WaterCam.AddComponent(typeof(Camera));
		WaterCam.GetComponent<Camera>().enabled = true;
		WaterCam.GetComponent<Camera>().farClipPlane = GetComponent<Camera>().farClipPlane;
		// One step lower depth makes the helper camera draw before this camera.
		WaterCam.GetComponent<Camera>().depth = GetComponent<Camera>().depth - 1;
		WaterCam.GetComponent<Camera>().cullingMask = WaterCam.GetComponent<Camera>().cullingMask & ~(1 << LayerMask.NameToLayer("CameraPlanes"));
		WaterCam.transform.parent = transform.parent;
	}
	 void  Update (){
		for(int i = 0; i < renderers.Length; i++)
			renderers[i].sharedMaterial.SetTexture("_GrabTexture", tex);
	}
	void OnPreCull (){
		WaterCam.transform.position = transform.position;
		WaterCam.transform.rotation = transform.rotation;
		WaterCam.GetComponent<Camera>().rect = new Rect (0,0,(1f/quality),(1f/quality));
		WaterCam.GetComponent<Camera>().Render();
		tex.Resize(Screen.width/quality,Screen.height/quality,TextureFormat.ARGB32,false);
		tex.ReadPixels(new Rect((0), (0), Screen.width/quality, Screen.height/quality),0,0);
		if(flipHor)
			tex = FlipHorizontal(tex);
		if(flipVert)
			tex = FlipVertical(tex);
		tex.Apply();
		// Rebound here because a flip replaces tex with a new texture.
		for(int i = 0; i < renderers.Length; i++)
			renderers[i].sharedMaterial.SetTexture("_GrabTexture", tex);
	}
	/// <summary>
	/// Mirrors left to right: column i is written to column width - i - 1. The original is destroyed.
	/// </summary>
	public Texture2D FlipVertical(Texture2D original){
        Texture2D flipped = new Texture2D(original.width, original.height);
        int xN = original.width;
        int yN = original.height;
        for (int i = 0; i < original.width; i++){
            for (int j = 0; j < original.height; j++){
                flipped.SetPixel(xN - i - 1, j, original.GetPixel(i, j));
            }
        }
        flipped.Apply();
        Destroy(original);
        return flipped;
    }
	/// <summary>
	/// Mirrors top to bottom: row j is written to row height - j - 1. The original is destroyed.
	/// </summary>
	public Texture2D FlipHorizontal(Texture2D original){
        Texture2D flipped = new Texture2D(original.width, original.height);
        int xN = original.width;
        int yN = original.height;
        for (int i = 0; i < original.width; i++){
            for (int j = 0; j < original.height; j++){
                flipped.SetPixel(i, yN - j - 1, original.GetPixel(i, j));
            }
        }
        flipped.Apply();
        Destroy(original);
        return flipped;
    }
}
