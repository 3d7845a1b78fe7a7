using UnityEngine;
using System.Collections;

[System.Serializable]
public class MyGUIButton
{
	public	string	name;
	public	bool	hidden;
	public	Vector3	pos;
	public	Rect	PixelOffset;
	public	GameObject	buttonPrefab;

	[HideInInspector]
	public	GameObject	ImgObject;
	[HideInInspector]
	public	Rect	pixelInset;
}

/// <summary>
/// Screen-space touch buttons authored for a 640x960 base and scaled to the current resolution.
/// </summary>
public class SceneUI : MonoBehaviour {
	public	MyGUIButton[]	_myButton;
	public	ArrayList		_myButtons = new ArrayList();

	/// <summary>
	/// Index into _myButtons of the button pressed at touch start, or -1 when none.
	/// </summary>
	private	int	_touchBeginBtnIdx = -1;
	
	private	Vector2 TouchMoved;
	private	Vector2 TouchEnded;
	public	string	_sceneScriptName;

	// Use this for initialization
	void Start () {

		// Scaling happens once here; PixelOffset is changed in place, so running this again would
		// scale it twice.
		float pixelExpandRate = GetScreenPixelExpandRate();
		for (int i = 0 ; i < _myButton.Length ; i++) {
			if(_myButton[i].hidden)
				continue;

			// tz base는 640 * 960 이니.. 현재 해상도에 맞게 pixel 조정 해줌.
			_myButton[i].PixelOffset.x *= pixelExpandRate;
			_myButton[i].PixelOffset.y *= pixelExpandRate;
			_myButton[i].PixelOffset.width *= pixelExpandRate;
			_myButton[i].PixelOffset.height *= pixelExpandRate;
			// The pixel offset is turned into a fraction of the screen and added to pos, which is
			// in viewport units.
			Vector2 _offsetPos = new Vector2( _myButton[i].PixelOffset.x / Screen.width, _myButton[i].PixelOffset.y / Screen.height);
			_myButton[i].ImgObject = Instantiate(_myButton[i].buttonPrefab, new Vector3(_myButton[i].pos.x+_offsetPos.x, _myButton[i].pos.y+_offsetPos.y, 0), Quaternion.identity) as GameObject;

			// tz base는 640 * 960 이니.. 현재 해상도에 맞게 pixel 조정 해줌.
			_myButton[i].ImgObject.guiTexture.pixelInset = new Rect( _myButton[i].ImgObject.guiTexture.pixelInset.x * pixelExpandRate
				                                                   , _myButton[i].ImgObject.guiTexture.pixelInset.y * pixelExpandRate
				                                                   , _myButton[i].ImgObject.guiTexture.pixelInset.width * pixelExpandRate
				                                                   , _myButton[i].ImgObject.guiTexture.pixelInset.height* pixelExpandRate);
			// The scaled inset is kept so the pressed-state shrink can be undone on release.
			_myButton[i].pixelInset = _myButton[i].ImgObject.guiTexture.pixelInset;
		}

		// hidden 버튼이 아닌것만 주입.
		for (int i = 0 ; i < _myButton.Length ; i++) {
			if(_myButton[i].hidden)
				continue;

			_myButtons.Add(_myButton[i]);
		}
	}
	
	// Update is called once per frame
	void Update () {

		// Only the first touch is tracked; other fingers are ignored.
		if (Input.touchCount == 0)
			return;

		// Touch Process
		Touch touchBegan =  Input.GetTouch(0);
		if (touchBegan.phase == TouchPhase.Began)
		{
			TouchMoved = Input.GetTouch(0).position;
			CheckButton(TouchMoved);
		}

		Touch touchMove =  Input.GetTouch(0);
		if (touchMove.phase == TouchPhase.Moved)
		{
			TouchMoved = Input.GetTouch(0).position;
		}

		Touch touchEnd = Input.GetTouch(0);
		if (touchEnd.phase == TouchPhase.Ended)
		{
			TouchEnded = Input.GetTouch(0).position;
			CheckButtonEnded(TouchEnded);
		}

		// A touch the system cancels fires nothing; the pressed buttons get their images back.
		if (touchEnd.phase == TouchPhase.Canceled)
		{
			_touchBeginBtnIdx = -1;
			CheckButtonEnded(Input.GetTouch(0).position);
		}
	}

	// 버튼 누르고 있는동안 인션 크기 변하는 처리 부분.
	public	void	CheckButton(Vector2 touch){

		// Negative, so a pressed button shrinks by 1.5 base pixels scaled, e.g. -3 at rate 2.
		float border = -(1.5f * GetScreenPixelExpandRate());
		for(int i = 0 ; i < _myButtons.Count ; i++){
			MyGUIButton btn = (MyGUIButton)_myButtons[i];
			Vector3 pos = btn.ImgObject.transform.position;

			// 화면 픽셀 크기와 비교함.
			float x = pos.x*Screen.width;
			// Viewport position to screen pixels; the hit box is centred on it with half the
			// scaled size each way.
			float y = pos.y*Screen.height;
			float w = btn.PixelOffset.width/2;
			float h = btn.PixelOffset.height/2;

			if(touch.x > x-w 
			&& touch.x < x+w){
				if(touch.y > y-h 
				&& touch.y < y+h){
					btn.ImgObject.guiTexture.pixelInset = new Rect( btn.ImgObject.guiTexture.pixelInset.x
					                                                   , btn.ImgObject.guiTexture.pixelInset.y
					                                                   , btn.ImgObject.guiTexture.pixelInset.width+border
					                                                   , btn.ImgObject.guiTexture.pixelInset.height+border);
					// If hit boxes overlap, every hit button shrinks but only the last index is
					// kept, so only that one fires.
					_touchBeginBtnIdx = i;
				}
			}
		}
	}

	void	CheckButtonEnded(Vector2 touch){
		for(int i = 0 ; i < _myButtons.Count ; i++){
			MyGUIButton btn = (MyGUIButton)_myButtons[i];
			Vector3 pos = btn.ImgObject.transform.position;

			// 화면 픽셀 크기와 비교함.
			float x = pos.x*Screen.width;
			float y = pos.y*Screen.height;
			float w = btn.PixelOffset.width/2;
			float h = btn.PixelOffset.height/2;

			if(touch.x > x-w 
			&& touch.x < x+w){
				if(touch.y > y-h 
				&& touch.y < y+h){
					// A button fires only when the touch both starts and ends inside it.
					if(_touchBeginBtnIdx == i){
						OnSceneGUI(btn.name);							// ---------- 버튼 처리 부분
					}
				}
			}
		}

		// 크기를 원래대로 해준다.
		// Every button hit at touch begin shrank, overlapping ones too, so each gets its image back.
		for(int i = 0 ; i < _myButtons.Count ; i++)
			((MyGUIButton)_myButtons[i]).ImgObject.guiTexture.pixelInset = ((MyGUIButton)_myButtons[i]).pixelInset;
		// Reset so the next touch begins without a pressed button.
		_touchBeginBtnIdx = -1;
	}

	/// <summary>
	/// Only empties the list; the instantiated button objects remain in the scene.
	/// </summary>
	public	void ClreaButtons(){
		// 다 제거.
		_myButtons.Clear();
	}

	public	void RemoveAll(){
		// 다 제거.
		for(int i = _myButtons.Count - 1 ; i >= 0 ; i--){
			_myButtons.RemoveAt(i);
		}
	}

	/// <summary>
	/// Same scaling as Start, but keeps pos.z and adds the button to the list at once.
	/// </summary>
	public	void AddButton(MyGUIButton btn){

		float pixelExpandRate = GetScreenPixelExpandRate();

		// tz base는 640 * 960 이니.. 현재 해상도에 맞게 pixel 조정 해줌.
		btn.PixelOffset.x *= pixelExpandRate;
		btn.PixelOffset.y *= pixelExpandRate;
		btn.PixelOffset.width *= pixelExpandRate;
		btn.PixelOffset.height *= pixelExpandRate;
		Vector2 _offsetPos = new Vector2( btn.PixelOffset.x / Screen.width, btn.PixelOffset.y / Screen.height);
		btn.ImgObject = Instantiate(btn.buttonPrefab, new Vector3(btn.pos.x+_offsetPos.x, btn.pos.y+_offsetPos.y, btn.pos.z), Quaternion.identity) as GameObject;
		
		// tz base는 640 * 960 이니.. 현재 해상도에 맞게 pixel 조정 해줌.
		btn.ImgObject.guiTexture.pixelInset = new Rect( btn.ImgObject.guiTexture.pixelInset.x * pixelExpandRate
		                                                   , btn.ImgObject.guiTexture.pixelInset.y * pixelExpandRate
		                                                   , btn.ImgObject.guiTexture.pixelInset.width * pixelExpandRate
		                                                   , btn.ImgObject.guiTexture.pixelInset.height* pixelExpandRate);
		btn.pixelInset = btn.ImgObject.guiTexture.pixelInset;
		_myButtons.Add(btn);
	}

    // 모든 버튼을 움직여준다.(테스트 목적 x , y를 0방향으로 움직여서...)
	public	void	MoveAllButton(float addX, float addY){
		for(int i = 0 ; i < _myButtons.Count ; i++){
			MyGUIButton btn = (MyGUIButton)_myButtons[i];
			Vector3 pos = btn.ImgObject.transform.position;

			btn.ImgObject.transform.position = new Vector3(pos.x+addX, pos.y+addY, pos.z);
		}
	}

	/// <summary>
	/// Forwards the button name to the scene component named in _sceneScriptName; any other name
	/// does nothing.
	/// </summary>
	private void OnSceneGUI(string gui_name) {
		if(_sceneScriptName == "CharacterScene"){
			CharacterScene _script = transform.GetComponent("CharacterScene") as CharacterScene;
			_script.OnSceneGUI(gui_name);
		}else if(_sceneScriptName == "CreateScene"){
			CreateScene _script = transform.GetComponent("CreateScene") as CreateScene;
			_script.OnSceneGUI(gui_name);
		}else if(_sceneScriptName == "ShopScene"){
			ShopScene _script = transform.GetComponent("ShopScene") as ShopScene;
			_script.OnSceneGUI(gui_name);
		}else if(_sceneScriptName == "WorldMapScene"){
			WorldMapScene _script = transform.GetComponent("WorldMapScene") as WorldMapScene;
			_script.OnSceneGUI(gui_name);
		}
	}

	float GetScreenPixelExpandRate(){
		// 640*960보다 큰 단말기 일 경우에는... 여기에 맞게 처리해준다.
		return DBManager.instance.GetScreenPixelExpandRate();
	}
}
