/*
 * Scales a GUITexture logo once at start by a factor picked from the screen width, so it keeps its
 * relative size on wider screens.
 */
using UnityEngine;

public class logo : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		Vector2 expandSize;
		float screenPixelExpandRate = GetScreenPixelExpandRate();

		expandSize = new Vector2(0.0f, 0.0f) * screenPixelExpandRate;
		// Divides the pixel offset by the screen size, turning it into the viewport units that a
		// GUITexture's position uses.
		expandSize = new Vector2(expandSize.x / Screen.width, expandSize.y / Screen.height);
		transform.position = new Vector3(transform.position.x + expandSize.x, transform.position.y + expandSize.y, transform.position.z);
		// Scales inset position and size alike; a width of 1080 gives rate 2.0, so a 100x50 inset
		// becomes 200x100.
		guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x * screenPixelExpandRate,
										 guiTexture.pixelInset.y * screenPixelExpandRate,
										 guiTexture.pixelInset.width * screenPixelExpandRate,
										 guiTexture.pixelInset.height * screenPixelExpandRate);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Checks the bands from widest down and returns the first match; widths under 800 keep 1.0.
	/// </summary>
	float GetScreenPixelExpandRate()
	{
		float rate320x480		= 1.5f;
		float rate480x800		= 2.0f;
		float rate720x1280		= 2.5f;
		float rate1536x2048		= 4.0f;
		float rate;
		
		
		if( Screen.width >= 2048 )//iPad 4 or later
		{
			rate = rate1536x2048;
		}
		else if( Screen.width >= 1280 && Screen.width < 2048 ) //XV720p or later
		{
			rate = rate720x1280;
		}
		else if( Screen.width >= 960 && Screen.width < 1280 ) //Incredible S or other 480 * 800
		{
			rate = rate480x800;
		}
		else if( Screen.width >= 800 && Screen.width < 960 ) //320 * 480
		{
			rate = rate320x480;
		}
		else								//other
		{
			rate = 1.0f;
		}
		
		return rate;
	}
}
