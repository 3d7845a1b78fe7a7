/*
 * Serializable layout data for one item slot: a base position, a background offset, and for each
 * action button a pixel rectangle, a name and a prefab to spawn, plus the background prefab.
 */
using UnityEngine;

[System.Serializable]
public class ItemPos {
	public	Vector2	itemBasePos;

	public	Vector2	itemBGOffset;

	public	Rect	iconBtnOffset;
	public	string	iconBtnName;

	public	Rect	buyBtnOffset;
	public	string	buyBtnName;
    public GameObject[] buyBtnPrefab;

	public	Rect	equipBtnOffset;
	public	string	equipBtnName;
	public	GameObject	equipBtnPrefab;

	public	Rect	unequipBtnOffset;
	public	string	unequipBtnName;
	public	GameObject	unequipBtnPrefab;

	public	Rect	useBtnOffset;
	public	string	useBtnName;
	public	GameObject	useBtnPrefab;

	public	Rect	removeItemBtnOffset;
	public	string	removeItemBtnName;
	public	GameObject	removeItemBtnPrefab;

	public	Rect	enChantBtnOffset;
	public	string	enChantBtnName;
	public	GameObject	enChantBtnPrefab;

	public	Rect	luckyBoxVewBtnOffset;
	public	string	luckyBoxVewBtnName;
	public	GameObject	luckyBoxViewBtnPrefab;

	public	GameObject	itemBGPrefab;
	/// <summary>
	/// Kept out of the Inspector, so it is not set up there like the fields above.
	/// </summary>
	[HideInInspector]
	public	GameObject	itemBGObject;
}
