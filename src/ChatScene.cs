using UnityEngine;

public class ChatScene : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// The Mobage callback button is only left active on the Mobage build; every other platform
		// disables its script here.
		if(Version.PLATFORM != "MOBAGE")
		{
			MobageButton _mobageButton=(MobageButton)GameObject.Find("MobageCallback").transform.GetComponent("MobageButton");
			_mobageButton.enabled=false;
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
