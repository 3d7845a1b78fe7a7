/*
 * Touch-driven shop buttons. AddBtn creates button objects from a prefab, scaled by the screen
 * expand rate, and records them in _myButtonList. Update follows the first touch: on touch begin
 * CheckButton shrinks every button hit and remembers the last one, and on touch end
 * CheckButtonEnded fires that button through the ShopScene component only if the touch ends inside
 * it, then restores every image. Start creates the list, so it must run before AddBtn.
 */
using UnityEngine;
using System.Collections;

public class ItemList : MonoBehaviour {
	
	/// <summary>
	/// Last positions of the first touch; TouchMoved also holds where it began.
	/// </summary>
	Vector2 TouchMoved;	
	Vector2 TouchEnded;
	
	public GameObject _buyBtnPrefab;
	private ArrayList _myButtonList;
	public Texture2D _btnTexture;

	/// <summary>
	/// -1 means no button is pressed, so a touch that ends over a different button fires nothing.
	/// </summary>
	private int _touchBeginBtnIdx = -1;

	// Use this for initialization
	void Start () 						
	{
		_myButtonList = new ArrayList();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.touchCount == 0)
			return;

		// Only the first touch is followed; other fingers are ignored.
		Touch touch = Input.GetTouch(0);
		if(touch.phase == TouchPhase.Began) {
			TouchMoved = Input.GetTouch(0).position;
			CheckButton(TouchMoved);
		}else if (touch.phase == TouchPhase.Moved){
			TouchMoved = Input.GetTouch(0).position;
		}else if (touch.phase == TouchPhase.Ended) {
			TouchEnded = Input.GetTouch(0).position;
			CheckButtonEnded(TouchEnded);
		}else if (touch.phase == TouchPhase.Canceled) {
			// A touch the system cancels fires nothing; the pressed buttons get their images back.
			_touchBeginBtnIdx = -1;
			CheckButtonEnded(Input.GetTouch(0).position);
		}
	}
	
	public void CheckButton(Vector2 touch)
	{
		// Negative so that adding it shrinks the image, e.g. an expand rate of 2 takes 3 pixels
		// off width and height.
		float magnification = -(1.5f * DBManager.instance.GetScreenPixelExpandRate());

		for (int i = 0; i < _myButtonList.Count; i++)
		{
			MyGUIButton btnobj = _myButtonList[i] as MyGUIButton;

			Vector3 CPos = btnobj.ImgObject.transform.position;
			// The button's position is a screen fraction, scaled to pixels to compare with the
			// touch; the hit box is centered there with PixelOffset's size, e.g. x 0.5 on an
			// 800-pixel-wide screen with width 100 hits only for 350 < x < 450.
			float CPos_x = CPos.x * Screen.width;
			float CPos_y = CPos.y * Screen.height;

			float menu_width_harf 	= btnobj.PixelOffset.width / 2;
			float menu_height_harf 	= btnobj.PixelOffset.height / 2;
			
			if( (touch.x > (CPos_x-menu_width_harf)) && (touch.x < (CPos_x+menu_width_harf)) && (touch.y > (CPos_y-menu_height_harf)) && (touch.y < (CPos_y+menu_height_harf)) )
			{
				btnobj.ImgObject.guiTexture.pixelInset = 
				new Rect(	btnobj.ImgObject.guiTexture.pixelInset.x,
				         	btnobj.ImgObject.guiTexture.pixelInset.y,
				            btnobj.ImgObject.guiTexture.pixelInset.width + magnification,
				            btnobj.ImgObject.guiTexture.pixelInset.height + magnification);

				// If buttons overlap, the last one hit in list order wins, but every hit button is
				// shrunk (and restored when the touch ends).
				_touchBeginBtnIdx = i;
			}
		}
	}
	
	void CheckButtonEnded(Vector2 touch)
	{
		for (int i = 0; i < _myButtonList.Count; i++)
		{
			MyGUIButton btnobj = _myButtonList[i] as MyGUIButton;

			Vector3 CPos = btnobj.ImgObject.transform.position;
			float CPos_x = CPos.x * Screen.width;
			float CPos_y = CPos.y * Screen.height;
			
			float menu_width_harf 	= btnobj.PixelOffset.width / 2;
			float menu_height_harf 	= btnobj.PixelOffset.height / 2;
			
			if( (touch.x > (CPos_x-menu_width_harf)) && (touch.x < (CPos_x+menu_width_harf)) && (touch.y > (CPos_y-menu_height_harf)) && (touch.y < (CPos_y+menu_height_harf)) && _touchBeginBtnIdx == i)
			{
				// Passes the button's name on as the GUI event name.
				OnSceneGUI(btnobj.name);
			}
		}

		// Restores every button, so overlapping buttons shrunk together on touch begin all get
		// their image back.
		for (int i = 0; i < _myButtonList.Count; i++)
		{
			MyGUIButton btnobj = _myButtonList[i] as MyGUIButton;
			btnobj.ImgObject.guiTexture.pixelInset = btnobj.pixelInset;
		}
		_touchBeginBtnIdx = -1;
	}

	
	void OnSceneGUI (string gui_name)
	{
		// Needs a ShopScene component on the same GameObject.
		ShopScene shop_scene = (ShopScene)transform.GetComponent("ShopScene");
		shop_scene.OnSceneGUI(gui_name);
	}
	
	//공통부분
	public GameObject AddItemBG(GameObject prefab, Vector2 pos, Vector2 pixelInset, float z)
	{
		// The inset is scaled and converted to a screen fraction added to pos; the created object
		// is not put in _myButtonList, so DestroyAll leaves it alone.
		pixelInset.x *= DBManager.instance.GetScreenPixelExpandRate();
		pixelInset.y *= DBManager.instance.GetScreenPixelExpandRate();

		Vector2 offset = new Vector2(
		   pixelInset.x / Screen.width,
		   pixelInset.y / Screen.height);

		return (GameObject)Instantiate(prefab, new Vector3(pos.x + offset.x, pos.y + offset.y, z), Quaternion.identity);
	}

	public void AddBtn(GameObject prefab, string btn_name, Vector3 basePos, Rect offset, Texture2D texture = null)
	{
		float factor = DBManager.instance.GetScreenPixelExpandRate();

		MyGUIButton img=new MyGUIButton();

		// The offset is scaled before it is stored as PixelOffset, so the hit box matches the
		// scaled button.
		offset.x *= factor;
		offset.y *= factor;
		offset.width *= factor;
		offset.height *= factor;

		Vector2 newOffset = new Vector2(
		   offset.x / Screen.width,
		   offset.y / Screen.height);

		img.ImgObject = (GameObject)Instantiate( 
		                              prefab,
		                              new Vector3(basePos.x + newOffset.x, basePos.y + newOffset.y, 2.0f),
		                              Quaternion.identity);

		// The prefab's inset is scaled too and saved in pixelInset, the size CheckButtonEnded
		// restores after a press.
		img.ImgObject.guiTexture.pixelInset = new Rect(img.ImgObject.guiTexture.pixelInset.x * factor,
		                                               img.ImgObject.guiTexture.pixelInset.y * factor,
		                                               img.ImgObject.guiTexture.pixelInset.width * factor,
		                                               img.ImgObject.guiTexture.pixelInset.height * factor);
		
		img.name = btn_name;
		img.PixelOffset		= offset;
		img.pixelInset 		= img.ImgObject.guiTexture.pixelInset;

		// A new button is shown only if this component is enabled.
		img.ImgObject.guiTexture.enabled = this.enabled;

		if (texture != null)
			img.ImgObject.guiTexture.texture = texture;
		
		_myButtonList.Add(img);
	}
	
	/// <summary>
	/// Destroys every tracked button object and empties the list.
	/// </summary>
	public void	DestroyAll()
	{
		for(int i = 0; i < _myButtonList.Count; ++i)
		{
			Destroy(((MyGUIButton)_myButtonList[i]).ImgObject);
		}
		_myButtonList.Clear();
	}

}
