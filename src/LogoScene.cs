/*
 * Shows the logo scene for 1 second and then loads the next scene, calling
 * GetScreenPixelExpandRate first without using its result.
 */
using UnityEngine;
 
public class LogoScene : MonoBehaviour {
	
	float _logoTime;	
	
	void Start () {
		DBManager.instance.GetScreenPixelExpandRate();
		_logoTime = 1.0f;
	}
	
	void Update () {
		_logoTime -= Time.deltaTime;
		if(_logoTime <= 0.0f){
			Application.LoadLevel("HelloMobage");
		}
	}
}
