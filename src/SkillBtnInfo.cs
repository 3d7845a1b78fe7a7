/*
 * Inspector-editable records tying a name and class ID to a button prefab, plus a skill ID or two
 * textures.
 */
using UnityEngine;

[System.Serializable]
public class SkillBtnInfo {
	public string		name;
	public int			classID;
	public int			skillID;
	public GameObject	btnPrefab;
}

[System.Serializable]
public class AttackBtnInfo {
	public string		name;
	public int			classID;
	public Texture2D	defaultTexture;
	public Texture2D	touchedTexture;
	public GameObject	btnPrefab;
}
