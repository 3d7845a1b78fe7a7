/*
 * Serializable stage record holding identifiers, requirements, map position and screen rect, plus
 * hidden completed and locked flags, locked starting true.
 */
using UnityEngine;
using System;

[Serializable]
public class STAGE {
	public string name;
	public string sceneName;
	
	public int ID;  
	public int levelLimt;
	
	public int killCount;  
	public int activePoint;
	
	public bool isDungeon;
	
	public Vector3 pos;  
	
	public Rect pixelOffset;    
	[HideInInspector]
	public bool completed;  
	
	[HideInInspector]
	public bool locked = true;  
}
