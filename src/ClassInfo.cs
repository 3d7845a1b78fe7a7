/*
 * Maps a class ID and gender pair to a prefab through an array filled in the inspector;
 * GetClassPrefab scans it in order, returns the first entry matching both values, or null when
 * none does.
 */
using UnityEngine;
using System;

[Serializable]
public class CLASS_INFO
{
	public string name;
	public int classID;
	public int gender;
	public GameObject prefab;
}

public class ClassInfo : MonoBehaviour {

	public CLASS_INFO[] classPrefabs;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public GameObject GetClassPrefab( int classID, int gender)
	{
		for( int i = 0; i < classPrefabs.Length; ++i)
		{
			if( classPrefabs[i].classID == classID && classPrefabs[i].gender == gender)
				return classPrefabs[i].prefab;
		}
		return null;
	}
}
