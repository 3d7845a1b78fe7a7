using UnityEngine;

/// <summary>
/// Pins the shadow just above the ground each frame; x and z still follow the object.
/// </summary>
public class ShadowMove : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 pos = transform.position;
		pos.y = 0.01f;
		transform.position = pos;
	}
}
