using UnityEngine;
using System;

/// <summary>
/// One armor entry, serialized so it can be edited in the inspector.
/// </summary>
[Serializable]
public class ARMOR
{
	public string name;
	public int UniqueID;
	public int prefabIndex;
	public int partsType;
	public int classID;
	public int gender;
	public int defense;
	public float option1;
	public float option2;
	public Texture2D texture;
}

/// <summary>
/// Holds armor definitions set in the inspector.
/// </summary>
public class ArmorInfo : MonoBehaviour
{
	public ARMOR[] _armorInfo;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
