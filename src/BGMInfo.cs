using UnityEngine;

/// <summary>
/// Holds the background music clips set in the inspector. This class does not play them.
/// </summary>
public class BGMInfo : MonoBehaviour {

	public AudioClip[] _bgmInfo;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
