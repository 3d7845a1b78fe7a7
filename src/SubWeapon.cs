using UnityEngine;
	
[System.Serializable]
public class SUBWEAPON
{
	public GameObject[] subWeaponPrefab;
}

public class SubWeaponInfo : MonoBehaviour 
{
	public SUBWEAPON[] _subWeaponInfo;
	
	// Use this for initialization
	void Start () 
	{
	
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Both indices must be in range; there is no bounds check.
	/// </summary>
	public GameObject GetPrefab(int classID, int index)
	{
		return _subWeaponInfo[classID].subWeaponPrefab[index];	
	}
	
	public int GetLength(int classID)
	{
		return _subWeaponInfo[classID].subWeaponPrefab.Length;	
	}
}
