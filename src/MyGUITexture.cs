/*
 * Scales a GUITexture's offset and pixel inset by the screen pixel expand rate at Awake, then
 * moves the object by the scaled offset, expressed as a fraction of the screen size.
 */
using UnityEngine;

public class MyGUITexture : MonoBehaviour {
	public Vector2 _offset;
	
	private void Awake()
	{
		Vector2 pos;
		
		float pixelRate = DBManager.instance.GetScreenPixelExpandRate();
		_offset *= pixelRate;
		// For example, an offset of (10, 0) at rate 2 on an 800-pixel-wide screen becomes 20/800 =
		// 0.025 of the screen width.
		pos = new Vector2(_offset.x / Screen.width, _offset.y / Screen.height);		
		
		// 보정된 좌표로 위치 할당
		transform.position = new Vector3(transform.position.x + pos.x, transform.position.y + pos.y, transform.position.z);
	
		// 위치와 사이즈 조정
		guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x * pixelRate, 
										guiTexture.pixelInset.y * pixelRate,
										guiTexture.pixelInset.width * pixelRate, 
										guiTexture.pixelInset.height * pixelRate);
	}
	
	private void Start()
	{
		
		
	}
	
	private void Update()
	{
	}
}
