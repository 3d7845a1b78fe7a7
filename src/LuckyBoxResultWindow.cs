/*
 * Shows the outcome of a lucky box draw: a confirm button, the won item's icon and a line with its
 * name and count. Item id 0 is treated as gold, using the assigned gold texture and the localized
 * gold word; any other id is looked up by linear search in the item info table fetched in Awake.
 * Awake calls Close so the window starts hidden.
 */
using UnityEngine;

public class LuckyBoxResultWindow : MonoBehaviour
{
	public Texture2D _goldTexture;

	private ItemInfo _itemInfoScript;

	void Awake()
	{
		_itemInfoScript 	= DBManager.GetItemInfoTable();
		Close();
	}
	void Start()
	{

	}

	public void Close()
	{
		transform.guiTexture.enabled = false;

		transform.FindChild("btn_lbr_confirm").guiTexture.enabled = false;
		MyGUIBtn btnScript = transform.FindChild("btn_lbr_confirm").transform.GetComponent("MyGUIBtn")as MyGUIBtn;
		btnScript.SetBtnEnable(false);


		transform.FindChild("icon_lbr").guiTexture.enabled = false;
		
		transform.FindChild("GT_LBR_Result").guiText.enabled = false;
		transform.FindChild("GT_LBR_Result").guiText.text = string.Empty;


	}

	/// <summary>
	/// Also writes the icon and result text, which Close hides and clears.
	/// </summary>
	public void Open(int itemUID, int count)
	{
		transform.guiTexture.enabled = true;

		transform.FindChild("btn_lbr_confirm").guiTexture.enabled = true;
		MyGUIBtn btnScript = transform.FindChild("btn_lbr_confirm").transform.GetComponent("MyGUIBtn")as MyGUIBtn;
		btnScript.SetBtnEnable(true);
		
		
		transform.FindChild("icon_lbr").guiTexture.enabled = true;
		transform.FindChild("icon_lbr").guiTexture.texture = FindItemTexture(itemUID);
		
		
		// If no table entry matches, FindItemName returns null, which C# concatenates as empty, so
		// the text is just " " plus the count.
		string text = FindItemName(itemUID) + " " + count.ToString();
		// Gold (id 0) gets no per-piece suffix; items get the localized "EA" word.
		if(itemUID != 0)
			text += Localization.WRD_EA();

		transform.FindChild("GT_LBR_Result").guiText.enabled = true;
		transform.FindChild("GT_LBR_Result").guiText.text = text;
		
				
	}




	/// <summary>
	/// Returns the texture of the first entry whose UniqueID matches, or null when none does.
	/// </summary>
	private Texture2D FindItemTexture(int itemUID)
	{
		if(itemUID == 0)
			return _goldTexture;

		for(int i=0;i<_itemInfoScript._itemInfo.Length;i++)
		{
			if(_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{
				
				return _itemInfoScript._itemInfo[i].texture;	
			}
			
		}
		return null;
		
	}

	private string FindItemName(int itemUID)
	{
		if(itemUID == 0)
			return Localization.WRD_GOLD();

		for(int i=0;i<_itemInfoScript._itemInfo.Length;i++)
		{
			if(_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{
				
				return _itemInfoScript.GetItemName(i);	
			}
			
		}
		return null;
		
	}
}
