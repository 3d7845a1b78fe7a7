using UnityEngine;

/// <summary>
/// Serializable so that arrays of it can be edited in the Inspector.
/// </summary>
[System.Serializable]
public class REWARD_ITEM_INFO
{
	public	string	name;
	public	Texture2D	iconTexture;
}
/// <summary>
/// Holds the reward item name and icon pairs set in the Inspector.
/// </summary>
public class RewardItemInfo : MonoBehaviour {
	public REWARD_ITEM_INFO[]	_rewardItemInfo;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
