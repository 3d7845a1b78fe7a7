/*
 * Scales a GUIText's pixel offset by the screen pixel expand rate and, when that rate equals
 * expand level three or four, swaps in the larger font.
 */
using UnityEngine;

public class MyGUIText : MonoBehaviour {
	public Font _fontBigSize;
	
	private void Start()
	{
		float pixelRate = DBManager.instance.GetScreenPixelExpandRate();
		guiText.pixelOffset = new Vector2(guiText.pixelOffset.x * pixelRate, guiText.pixelOffset.y * pixelRate);
		
		// 해상도 높은 기기에서 폰트 변경
		if(pixelRate == DBManager.instance.pixelExpandLvl3)
		{
			guiText.font = _fontBigSize;
		}
		else if(pixelRate == DBManager.instance.pixelExpandLvl4)
		{
			guiText.font = _fontBigSize;
		}
	}
}
