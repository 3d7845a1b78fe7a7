using UnityEngine;
using System;

[Serializable]
public class HEAD
{
	public int classID;
	public int gender;
	public GameObject[] headPrefab;
}

public class HeadInfo : MonoBehaviour
{
	public HEAD[] _headInfo;

	/// <summary>
	/// Head prefabs are kept per class and gender; the index is not range-checked.
	/// </summary>
	public GameObject GetPrefab(int classID, int index, int gender)
	{
		for (int i = 0; i < _headInfo.Length; ++i)
		{
			if (_headInfo[i].classID == classID && _headInfo[i].gender == gender)
				return _headInfo[i].headPrefab[index];
		}
		return null;
	}

	public int GetLength(int classID, int gender)
	{
		for (int i = 0; i < _headInfo.Length; ++i)
		{
			if (_headInfo[i].classID == classID && _headInfo[i].gender == gender)
				return _headInfo[i].headPrefab.Length;
		}
		return 0;
	}
}
