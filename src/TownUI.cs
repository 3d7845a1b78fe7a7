/*
 * Drives the town scene's touch controls: a virtual stick and one action button, spawned as
 * GUITexture prefabs at viewport positions and scaled by the screen expand rate. Update reads up
 * to two touches each frame. A touch that begins on the stick base moves the knob and steers the
 * player's CharacterWalk, and a touch on the action button shows its pressed texture. A second
 * touch that starts off the UI buttons pinches to change the camera gap through CameraWalk. Player
 * control is refused while the character is attacking, damaged or dead, and scene scripts are
 * looked up by GameObject name.
 */
using UnityEngine;

[System.Serializable]
public class ActionBtnInfo {
	public string name;
	public Texture2D defaultTexture;
	public Texture2D touchedTexture;
	public GameObject btnPrefab;
}

//タウンシーンのUI//----------------------
public class TownUI : MonoBehaviour {
	
	/// <summary>
	/// Only element 0 is read: its prefab is spawned and its two textures swap on press.
	/// </summary>
	public	ActionBtnInfo[]	_actionBtnInfo;
	private	GameObject		_actionBtnObject;

	public	GameObject		_stickBtnPrefab;
	private	GameObject		_stickBtnObject;
	public	GameObject		_stickBasePrefab;
	private	GameObject		_stickBaseObject;


	Vector2 touchBegan;
	Vector2 touchMoved;
	Vector2 touchMoved1;
	Vector2 touchAttack;

	private	GameScene		_scriptGameScene;
	private	TownScene		_scriptTownScene;

	/// <summary>
	/// Latest pixel positions of fingers 0 and 1, used for the pinch distance; finger 0's is
	/// refreshed only on its Began and Moved phases.
	/// </summary>
	private	Vector2			_touch0;
	private	Vector2			_touch1;
	/// <summary>
	/// Set when the second finger lands off the action button and stick knob; cleared when that
	/// finger lifts.
	/// </summary>
	private bool			_zoomBegan;
	/// <summary>
	/// True while finger 0 or 1 began on the stick base; decides whether its moves steer the player
	/// and whether lifting it recenters the knob.
	/// </summary>
	private bool			_stickBegan0;
	private bool			_stickBegan1;
	/// <summary>
	/// Pinch distance from the previous frame, so each move passes only the change to CameraWalk.
	/// </summary>
	private float			_preDistance;


	private	bool			_isTouchedAttackBtn;

	/// <summary>
	/// Stick rest point as viewport fractions (0 to 1); it is also the origin for the stick
	/// direction and drag distance.
	/// </summary>
	private float _stickInitX = 0.12f;
	private float _stickInitY =	0.2f;


	/// <summary>
	/// Caches the scene scripts; GameObject.Find needs active objects named GameScene and
	/// TownScene.
	/// </summary>
	void Awake () {
		_scriptGameScene    = GetGameScene();
		_scriptTownScene    = GetTownScene();
	}
	
	void Start () {
		float screenExpandRate = DBManager.instance.GetScreenPixelExpandRate();

		_stickBtnObject = (GameObject)Instantiate(_stickBtnPrefab, new Vector3(_stickInitX, _stickInitY, 0f), Quaternion.identity);
		// Prefab insets are multiplied component by component, so size and offset scale together;
		// a 64-pixel inset at rate 2 becomes 128.
		_stickBtnObject.guiTexture.pixelInset = new Rect(_stickBtnObject.guiTexture.pixelInset.x * screenExpandRate, _stickBtnObject.guiTexture.pixelInset.y * screenExpandRate, 
														 _stickBtnObject.guiTexture.pixelInset.width * screenExpandRate, _stickBtnObject.guiTexture.pixelInset.height * screenExpandRate);
		
		_stickBaseObject = (GameObject)Instantiate(_stickBasePrefab, new Vector3(_stickInitX, _stickInitY, 0f), Quaternion.identity);


		// The action button sits at 90% of screen width and 16% of screen height.
		_actionBtnObject  = (GameObject)Instantiate(_actionBtnInfo[0].btnPrefab, new Vector3(0.9f, 0.16f, 0f), Quaternion.identity);
		_actionBtnObject.guiTexture.pixelInset = new Rect(_actionBtnObject.guiTexture.pixelInset.x * screenExpandRate, _actionBtnObject.guiTexture.pixelInset.y * screenExpandRate, 
														  _actionBtnObject.guiTexture.pixelInset.width * screenExpandRate, _actionBtnObject.guiTexture.pixelInset.height * screenExpandRate);
	}

	void Update () {
		// Runs every frame before the no-touch return, so the texture always follows the flag left
		// by the last touch event.
		UpdateButtonStaus();
		// Input.GetTouch throws when the index is not below Input.touchCount, so touch 0 is read
		// only with a finger down, and touch 1 only with two.
		if(Input.touchCount <= 0) {
			return;
		}
		if(Input.GetTouch(0).phase == TouchPhase.Began) {
			touchBegan = Input.GetTouch(0).position;
			_touch0    = Input.GetTouch(0).position;
			_stickBegan0 = IsBtnClicked(_touch0, _stickBaseObject);//スティック操作ボタンを押した
			_isTouchedAttackBtn = IsBtnClicked(_touch0, _actionBtnObject);
			if(IsEnable_ControlPlayer()) {
				OnCheckAttack(touchBegan);
			}
		} else if (Input.GetTouch(0).phase == TouchPhase.Ended) {
			// Lifting finger 0 snaps the knob back only if it began on the stick, but a running
			// player is stopped however the touch began.
			if (_stickBegan0) {
				(_stickBtnObject.guiTexture).transform.position = new Vector3(_stickInitX, _stickInitY, 0f);
			}
			//プレイヤーを止める。
			CharacterWalk	script	= GetCharacterWalkScript();
			if(script.IsMode_RunFront()) {
				script.SetMode_Idle();
			}
			_stickBegan0 = false;
			_isTouchedAttackBtn = false;
		} else if (Input.GetTouch(0).phase == TouchPhase.Moved) {
			touchMoved = Input.GetTouch(0).position;
			_touch0    = Input.GetTouch(0).position;
			// Finger 0's moves steer only when it began on the stick base.
			OnTouchMoved(touchMoved, _stickBegan0);
		}


		if(Input.touchCount <= 1) {
			return;
		}
		if (Input.GetTouch(1).phase == TouchPhase.Began) {
			touchAttack = Input.GetTouch(1).position;
			_touch1 = Input.GetTouch(1).position;
			// A second finger can also take the stick or the action button, overwriting the attack
			// flag set by finger 0.
			_stickBegan1 = IsBtnClicked(_touch1, _stickBaseObject);
			_isTouchedAttackBtn = IsBtnClicked(_touch1, _actionBtnObject);
			
			// The pinch baseline uses finger 0's last Began or Moved position.
			float distance = Vector2.Distance(_touch0, _touch1);
			_preDistance = distance;
			// The test is against the action button and the stick knob.
			if(!OnCheckUIButton(_touch1) ) {
				_zoomBegan = true;
			}
			
			if(IsEnable_ControlPlayer()) {
				OnCheckAttack(touchAttack);
			}
		} else if (Input.GetTouch(1).phase == TouchPhase.Moved) {
			touchMoved1 = Input.GetTouch(1).position;
			if(_zoomBegan) {
				_touch1 = Input.GetTouch(1).position;
				float distance = Vector2.Distance(_touch0, _touch1);
				CameraWalk script = transform.GetComponent<CameraWalk>() as CameraWalk;
				// Positive when fingers spread, negative when they close; going from 200 to 230
				// pixels apart passes 30.
				script.SetCameraGap(distance - _preDistance);
				
				_preDistance = distance;
			}
			
			OnTouchMoved(touchMoved1, _stickBegan1);		
		} else if (Input.GetTouch(1).phase == TouchPhase.Ended) {
			if (_stickBegan1) {
				(_stickBtnObject.guiTexture).transform.position = new Vector3(_stickInitX, _stickInitY, 0f);
				//プレイヤーを止める。
				CharacterWalk	script	= GetCharacterWalkScript();
				if(script.IsMode_RunFront()) {
					script.SetMode_Idle();
				}
			}
			_zoomBegan = false;
			_stickBegan1 = false;
			_isTouchedAttackBtn = false;
		}

	}//Update

	//--------------------
	//押されたかどうか
	private bool IsBtnClicked(Vector2 touch, GameObject btnObj) {
		// Treats the button as a circle: its transform position, a viewport fraction, becomes the
		// pixel center, and the radius is half the inset width. Example: at (0.9, 0.16) on a
		// 1000x500 screen the center is (900, 80), and with width 100 touches closer than 50
		// pixels hit.
		Vector2	btnCenter;
		Vector3	btnPos;
		float	distance;
		float	radius;
		btnPos = btnObj.transform.position;
		//ボタンの中心
		btnCenter  = new Vector2(btnPos.x * Screen.width, btnObj.transform.position.y * Screen.height);
		distance = Vector2.Distance(touch, btnCenter);

		radius = btnObj.guiTexture.pixelInset.width / 2; // ボタン半径 * 拡大率

		// Strict comparison, so a touch exactly on the rim misses.
		if (distance < radius) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// True when the touch hits the action button or the stick knob.
	/// </summary>
	private bool OnCheckUIButton(Vector2 touch) {
		if (IsBtnClicked(touch, _actionBtnObject)) {
			return true;
		}

		if (IsBtnClicked(touch, _stickBtnObject)) {
			return true;
		}

		return false;
	}

	private bool OnCheckAttack(Vector2 touch) {
		if (IsBtnClicked(touch, _actionBtnObject)) {
			GameManger.DebugPrint("attack!");
			return true;
		}

		return false;
	}

	private void UpdateButtonStaus() {
		if (_isTouchedAttackBtn) {
			_actionBtnObject.guiTexture.texture = _actionBtnInfo[0].touchedTexture;
		} else {
			_actionBtnObject.guiTexture.texture = _actionBtnInfo[0].defaultTexture;
		}
	}

	/// <summary>
	/// Any finger move cancels a combo while attacking, even off the stick. Direction and distance
	/// are measured in pixels from the stick's rest point, with screen y mapped to z so dir lies in
	/// the XZ plane for SetDirAndRun.
	/// </summary>
	private void OnTouchMoved(Vector2 touch, bool stickBegan) {
		CharacterWalk script = GetCharacterWalkScript();
		if(script.IsMode_Attack()) {
			script.SetComboAttack(false);
		}
		
		float initX = _stickInitX * Screen.width;
		float initY = _stickInitY * Screen.height;
		Vector3 posBase = new Vector3(initX, 0f, initY);

		Vector3 posMove = new Vector3(touch.x, 0f, touch.y);

		float distance = Vector3.Distance(posBase, posMove);
		Vector3 dir    = (posMove - posBase);
		dir.Normalize();

		if(stickBegan) {
			SetVirtualStick(initX, initY, dir, distance);
			
			if(IsEnable_ControlPlayer()) {
				// Completes the CHARACTER_MOVE step; TutorialManager ignores it unless that step
				// is current.
				SetTutorialComplete((int)TutorialManager.eTutorialID.CHARACTER_MOVE);
				script.SetDirAndRun(dir);
			}
		}
		
	}

	/// <summary>
	/// Clamps the knob offset to 30 pixels times the expand rate, then converts back to viewport
	/// fractions. Example: rest (120, 100) on 1000x500, drag 80 pixels right at rate 1 puts the
	/// knob at (150, 100), which is (0.15, 0.2).
	/// </summary>
	private void SetVirtualStick(float x, float y, Vector3 dir, float distance) {
		Vector2 touch = new Vector2(x, y);
		Vector2 wDir  = new Vector2(dir.x, dir.z);
		wDir.Normalize();
		float maxDistance = 30.0f * DBManager.instance.GetScreenPixelExpandRate();
		if(distance > maxDistance) {
			distance = maxDistance;
		}
		touch = touch + wDir * distance;

		float stickX = touch.x / Screen.width;
		float stickY = touch.y / Screen.height;

		(_stickBtnObject.guiTexture).transform.position = new Vector3(stickX, stickY, 0f);
	}

	private bool IsEnable_ControlPlayer() {
		CharacterWalk	script	= GetCharacterWalkScript();
		//状態が攻撃、受けダメージ、死亡でなければ操作できる。
		if(!script.IsMode_Attack()
		&& !script.IsMode_Damage()
		&& !script.IsMode_Die()){
			return true;
		}
		return false;
	}
	//---------------------

	private GameScene GetGameScene() {
		if(_scriptGameScene == null) {
			_scriptGameScene = GameObject.Find("GameScene").GetComponent("GameScene") as GameScene;
		}
		return _scriptGameScene;
	}

	private TownScene GetTownScene() {
		if(_scriptTownScene == null) {
			_scriptTownScene = GameObject.Find("TownScene").GetComponent("TownScene") as TownScene;
		}
		return _scriptTownScene;
	}

	/// <summary>
	/// Fetched from TownScene.playerObject on every call, with no caching.
	/// </summary>
	private CharacterWalk GetCharacterWalkScript() {
		CharacterWalk script = null;
		TownScene	scriptStage = GetTownScene();
		script = scriptStage.playerObject.GetComponent("CharacterWalk") as CharacterWalk;
		return script;
	} 
	private CharacterBase GetCharacterBaseScript() {
		CharacterBase script = null;
		TownScene	scriptStage = GetTownScene();
		script = scriptStage.playerObject.GetComponent("CharacterBase") as CharacterBase;
		return script;
	}

	private GameObject GetFellowObject() {
		TownScene	scriptStage = GetTownScene();
		return scriptStage.fellowObject;
	}
	
	private CharacterWalk GetFellowScript() {
		CharacterWalk script = null;
		TownScene	scriptStage = GetTownScene();
		script = scriptStage.fellowObject.GetComponent("CharacterWalk") as CharacterWalk;
		return script;
	}
	//--
	private void SetTutorialComplete(int toturial_id) {
		// TutorialManager must be on the same GameObject as this component.
		TutorialManager _script = transform.GetComponent("TutorialManager") as TutorialManager;
		_script.SetTutorialComplete(toturial_id);
	}
}
