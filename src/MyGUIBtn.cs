using UnityEngine;

/// <summary>
/// Touch button drawn with a GUITexture; a press must begin and end inside the touch area before
/// the scene's OnSceneGUI handler is called with _name.
/// </summary>
public class MyGUIBtn : MonoBehaviour {
	public string	_name;			// 버튼 이름
	public Rect		_btnOffset;		// 버튼 터치영역 오프셋
	private Vector2 TouchMoved;
	private Vector2 TouchEnded;
	private bool 	_touchBegin = false;
	
	private Rect	_pixelInset;		// 로드시당시 버튼영역 저장
	public GameObject _sceneObject;		// 버튼이 놓인 씬
	
	public int	_btnIndex = 0;		// 버튼의 인덱스 번호 (0~가변)
	
	public bool _checkButton = false;	// 토글버튼 판단(true 이면 토글버튼)
	
	public Texture2D texture;			// 버튼텍스처
	public Texture2D textureChecked;	// 체크된텍스처
	private bool _checked = false;		// 클릭여부
	
	private bool _enabled = true;
	
	private void Start()
	{
		// The offset is turned into a fraction of the screen first, because transform.position for
		// GUI elements is in viewport units (0 to 1).
		Vector2 pos = new Vector2(_btnOffset.x / Screen.width, _btnOffset.y / Screen.height);
		
		// 해상도가 클수록 이미지와 터치영역을 키워줌
		float pixelRate = DBManager.instance.GetScreenPixelExpandRate();
		// The touch area grows with the resolution rate, e.g. a 100x50 area at rate 2 becomes
		// 200x100 pixels.
		_btnOffset.width = _btnOffset.width * pixelRate;
		_btnOffset.height = _btnOffset.height * pixelRate;
		
		// The viewport offset is scaled by the same rate so the button moves in step with its
		// enlarged image.
		pos = pos * pixelRate;
		
		// 버튼터치영역 오프셋 보정
		transform.position = new Vector3(transform.position.x + pos.x, transform.position.y + pos.y, transform.position.z);
	
		// 버튼 위치 변경
		guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x * pixelRate, 
										guiTexture.pixelInset.y * pixelRate,
										guiTexture.pixelInset.width * pixelRate, 
										guiTexture.pixelInset.height * pixelRate);
		
		// 로드시 버튼영역 저장해둠
		_pixelInset = guiTexture.pixelInset;								
	}
	
	/// <summary>
	/// Only the first touch is read, and only while a finger is down.
	/// </summary>
	private void Update() 
	{
		if(!_enabled)
			return;
		
		if(Input.touchCount <= 0)
			return;
		
		// Began only arms the press and shrinks the image; the click itself fires on Ended.
		if(Input.GetTouch(0).phase == TouchPhase.Began)
		{
			TouchMoved = Input.GetTouch (0).position;
			CheckButton(TouchMoved);	
		}
		if(Input.GetTouch(0).phase == TouchPhase.Moved) 
		{
			TouchMoved = Input.GetTouch (0).position;
		}
		if(Input.GetTouch(0).phase == TouchPhase.Ended) 
		{
			TouchEnded = Input.GetTouch (0).position;
			CheckButtonEnded(TouchEnded);
		}
		// A touch the system cancels fires nothing; the button only gets its image back.
		if(Input.GetTouch(0).phase == TouchPhase.Canceled) 
		{
			_touchBegin = false;
			CheckButtonEnded(Input.GetTouch (0).position);
		}
		
	}
	
	/// <summary>
	/// Hit test for the start of a press. The rectangle is centred on the drawn image and sized by
	/// _btnOffset, so the touch area can differ from the image size.
	/// </summary>
	public void CheckButton(Vector2 touch)
	{
		// 버튼눌렸을때 이미지를 줄여줄 크기
		float border = -1.5f * DBManager.instance.GetScreenPixelExpandRate();		
		
		// 버튼 중점 좌표
		Vector3 btnCenter = transform.position;		
		
		// x, y 좌표 위치를 pixel이 있는 좌표로 변환
		float tranByPixelX = (btnCenter.x * Screen.width) + _pixelInset.x;
		// Viewport position times screen size gives pixels; adding the inset moves this to the
		// image's lower-left corner.
		float tranByPixelY = (btnCenter.y * Screen.height) + _pixelInset.y;
				
		// pixelInset은 좌상단 기준이므로 중점을 기준으로 해줌
		tranByPixelX += (_pixelInset.width/2);
		tranByPixelY += (_pixelInset.height/2);
					
		// Half-extents of the scaled touch area, measured out from the image centre.
		float touchOffsetX = _btnOffset.width/2;
		float touchOffsetY = _btnOffset.height/2;		
				
		// 버튼 영역 계산
		if(touch.x > tranByPixelX - touchOffsetX && 
			touch.x < tranByPixelX + touchOffsetX &&
			touch.y > tranByPixelY - touchOffsetY  &&
			touch.y < tranByPixelY + touchOffsetY)
		{
			// 버튼 영역이 눌리면 pixelInset값을 줄여준다
			guiTexture.pixelInset = new Rect(_pixelInset.x, _pixelInset.y, _pixelInset.width + border , _pixelInset.height + border);			
		
			// Remembered so the release counts only if the press also began on this button.
			_touchBegin = true;
		}
	}
	
	//버튼눌리기가 끝났을때
	private void CheckButtonEnded(Vector2 touch)
	{
		// 버튼 중점 좌표
		Vector3 btnCenter = transform.position;		
		
		// x, y 좌표 위치를 pixel이 있는 좌표로 변환
		float tranByPixelX = (btnCenter.x * Screen.width) + _pixelInset.x;
		// This must match the calculation in CheckButton, or a press and its release would test
		// different rectangles.
		float tranByPixelY = (btnCenter.y * Screen.height) + _pixelInset.y;
				
		// pixelInset은 좌상단 기준이므로 중점을 기준으로 해줌
		tranByPixelX += (_pixelInset.width/2);
		tranByPixelY += (_pixelInset.height/2);
					
		float touchOffsetX = _btnOffset.width/2;
		float touchOffsetY = _btnOffset.height/2;				
				
		// 버튼 영역 계산
		if(touch.x > tranByPixelX - touchOffsetX && 
			touch.x < tranByPixelX + touchOffsetX &&
			touch.y > tranByPixelY - touchOffsetY  &&
			touch.y < tranByPixelY + touchOffsetY &&
			_touchBegin)
		{
			OnSceneGUI(_name);
		}	
		
		// 버튼원래상태로 pixelInset 원상복구
		guiTexture.pixelInset = _pixelInset;
		
		// Cleared on every Ended, hit or miss, so a later release cannot fire without a new press.
		_touchBegin = false;						
	}
	
	
	
	/// <summary>
	/// Looks up SceneBase on _sceneObject on every click; a missing component means the click is
	/// dropped.
	/// </summary>
	private void OnSceneGUI(string gui_name)
	{
		// 부착된 오브젝트의 스크립트 호출
		SceneBase script = _sceneObject.GetComponent("SceneBase") as SceneBase;
		if (script != null)
		{
			script.OnSceneGUI(gui_name);	// 버튼클릭 핸들러 호출 
		}			
	}
	
	
	/// <summary>
	/// A disabled button ignores all touches in Update but still shows its texture.
	/// </summary>
	public void SetBtnEnable(bool enable)
	{
		_enabled = enable;
	}
	
	// 토클버튼일때 텍스처 교체
	private void SetTexture()
	{
		// 해당 버튼만 텍스처 변경
		if(!_checkButton) return;
		
		// Only toggle buttons reach this point; plain buttons keep their assigned texture.
		if(_checked)
			transform.guiTexture.texture = textureChecked;	// 체크된 텍스처			
		else 
			transform.guiTexture.texture = texture;
	}
	
	// 체크버튼(토글)
	public void SetCheckedButton(bool flag)
	{
		// 체크버튼 아니면 실행 안된다
		if(!_checkButton) return;
		
		// The state is stored before the texture is swapped, because SetTexture reads _checked.
		_checked = flag;
		
		SetTexture();
	}
}
