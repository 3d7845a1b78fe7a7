using UnityEngine;

/// <summary>
/// One entry of the skill table edited in the inspector.
/// </summary>
[System.Serializable]
public class SKILL_INFO
{
	public string name;
	public int uID;
	public int prefabIndex;
	public int classID;
	public Texture2D iconTexture;
}


public class SkillList : MonoBehaviour 
{
	public SKILL_INFO[] skillInfo;

	
	// Use this for initialization
	void Start () 
	{
	
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
