using UnityEngine;
using System;

[Serializable]
public class WEAPON
{
	public GameObject[] weaponPrefab;
}

public class WeaponInfo : MonoBehaviour
{
	public WEAPON[] _weaponInfo;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	
	/// <summary>
	/// Prefabs are indexed by class first, then by weapon index; neither index is range-checked.
	/// </summary>
	public GameObject GetPrefab(int classID, int index)
	{
		return _weaponInfo[classID].weaponPrefab[index];
	}
	
	public int GetLength(int classID)
	{
		return _weaponInfo[classID].weaponPrefab.Length;
	}
}
