using UnityEngine;
using System;

[Serializable]
public class COSTUME_INFO
{
	public string name;
	public int uID;
	public int classID;
	public GameObject prefab;
}

/// <summary>
/// Holds the costume list set in the inspector; it has no lookup of its own.
/// </summary>
public class CostumeInfo : MonoBehaviour {

	public COSTUME_INFO[] _costumeInfo; 

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
