/*
 * Inspector-editable data for one ranged skill: projectile prefab, range, power, MP cost, timing,
 * effect, sound and a runtime effect instance.
 */
using UnityEngine;

[System.Serializable] // To show in inspector
public class ShootingSkill
{
	public string name;
	public string animationKey;
	public int skillType;
	
	public GameObject _fireBallPrefab;
	
	public float shootingRange;
	public float attackPower;
	public float MP;
	
	public float hitTime;
	public float coolTime;
	
	public GameObject effectPrefab;
	public AudioClip skillAudio;
	
	[HideInInspector]
	public GameObject effectObject;
}
