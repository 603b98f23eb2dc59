/*
 * Draws a loading texture in a set rectangle, or across the whole screen when useScreenSize is on.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour 
{
	public bool useScreenSize;
	public Rect loaderSize;
	
	public Texture2D loadingScreen;
	
	// Use this for initialization
	void Start () 
	{
		if(useScreenSize) 
		{
			loaderSize.xMin = loaderSize.yMin = 0;
			loaderSize.xMax = Screen.width;
			loaderSize.yMax = Screen.height;
		}
	}//
	
	void OnGUI() 
	{
		// Depth 0 draws it over the HUD's depth 2 and 3 layers.
		GUI.depth = 0;
		GUI.DrawTexture(loaderSize, loadingScreen);
		
	}//
	
}//end class
