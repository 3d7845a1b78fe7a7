/*
 * Stationary area attack that damages each object tagged _targetTag whose collider enters its
 * trigger, and exists only while its "Take 001" animation plays.
 */
using UnityEngine;

public class ForwardRange : MonoBehaviour {
	
	private Vector3 _curDir;
	private float _damage;
	private GameObject _owner;
	public GameObject _hitEffectPrefab;
	public AudioClip _audioOfWeapon;
	public string _targetTag;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Once that animation ends, or if it is not playing on the first frame, the object is
		// removed.
		if(!animation.IsPlaying("Take 001"))
		{
			Destroy(this.gameObject);
		}
	}

	void OnTriggerEnter(Collider col)
	{
		// Unlike the projectiles it is not destroyed on a hit, so several targets can be damaged
		// by one area.
		if(col.tag == _targetTag)
		{
			if(_targetTag == "monster")
			{
				MonsterWalk monsterWalk = col.gameObject.GetComponent("MonsterWalk") as MonsterWalk;
				monsterWalk.OnDamage(_damage, _hitEffectPrefab, null, _owner);

				CharacterWalk charWalk = _owner.GetComponent("CharacterWalk") as CharacterWalk;
				charWalk.SetTargetMonster(col.gameObject);
			}
			else if(_targetTag == "player")
			{
				CharacterWalk charWalk = col.gameObject.GetComponent("CharacterWalk") as CharacterWalk;
				charWalk.OnDamage(_owner, _damage, _hitEffectPrefab);
			}
		}
	}
	
	public void SetDir(Vector3 dir)
	{
		_curDir = dir;
		
		Quaternion newRot = Quaternion.LookRotation(_curDir);
		newRot *= Quaternion.Euler(-90.0f, 0, 0);
		
		transform.rotation = newRot;
	}

	public void SetDamage(float damage)
	{
		_damage = damage;
	}
	
	public void SetOwner(GameObject owner)
	{
		_owner = owner;	
	}
}
