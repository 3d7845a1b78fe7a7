using UnityEngine;

/// <summary>
/// Gold amount entry for a mail. While it is open, the text typed into the field is copied into
/// the static goldString each GUI pass; the mail box reads it on confirm.
/// </summary>
public class GoldAttachWindow : MonoBehaviour {
	private bool _enableInput = false;
	private float _pixelExpand = 0f;
	
	public GUIStyle _myInputStyle_gold;
	public Vector3 _inputPos_gold;
	public Rect _inputBox_gold;
	public int _inputStringCount_gold;
	public Font _fontBigSize;
	private string stringToEdit_gold = string.Empty;
	
	public static string goldString = string.Empty;
	
	void Awake()
	{
		_pixelExpand = DBManager.instance.GetScreenPixelExpandRate();
		Close();
	}
	
	void Start () {
		// 해상도 높은 기기에서 폰트 변경
		if(_pixelExpand == DBManager.instance.pixelExpandLvl3 
			|| _pixelExpand == DBManager.instance.pixelExpandLvl4)
		{
			_myInputStyle_gold.font = _fontBigSize;
		}
	}
	
	void OnGUI()
	{
		if(_enableInput)
		{
			float pos_territory_x = _inputPos_gold.x * Screen.width + _inputBox_gold.x * _pixelExpand;
			float pos_territory_y = _inputPos_gold.y * Screen.height + _inputBox_gold.y * _pixelExpand;
			float box_w = _inputBox_gold.width * _pixelExpand;
			float box_h = _inputBox_gold.height * _pixelExpand;
			
			stringToEdit_gold = GUI.TextField(
										new Rect(pos_territory_x, pos_territory_y,
												box_w, box_h),
									stringToEdit_gold, 
									_inputStringCount_gold, 
									_myInputStyle_gold);
			
			goldString = stringToEdit_gold;
		}
	}
	
	public void Open()
	{
		_enableInput = true;
		stringToEdit_gold = string.Empty;
		goldString = string.Empty;
		
		transform.guiTexture.enabled = true;
		SetButton("btn_gold_attach_confirm", true);
		SetButton("btn_gold_attach_cancel", true);
		transform.FindChild("STATIC_Input0").guiTexture.enabled = true;
		transform.FindChild("GT_STATIC_Gold").guiText.enabled = true;
		transform.FindChild("GT_STATIC_Gold").guiText.text = Localization.WRD_GOLD();
	}
	
	/// <summary>
	/// Safe to call when the window is not open; goldString is kept for the mail box to read.
	/// </summary>
	public void Close()
	{
		_enableInput = false;
		
		transform.guiTexture.enabled = false;
		SetButton("btn_gold_attach_confirm", false);
		SetButton("btn_gold_attach_cancel", false);
		transform.FindChild("STATIC_Input0").guiTexture.enabled = false;
		transform.FindChild("GT_STATIC_Gold").guiText.enabled = false;
	}
	
	private void SetButton(string name, bool enable)
	{
		transform.FindChild(name).guiTexture.enabled = enable;
		MyGUIBtn btn_script = (MyGUIBtn)transform.FindChild(name).transform.GetComponent("MyGUIBtn");
		btn_script.SetBtnEnable(enable);
	}
}
