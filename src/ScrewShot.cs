/*
 * Piercing projectile: it flies straight at _moveSpeed until it is the set distance from where
 * SetDistanceToMove was called. Hits do not destroy it. It remembers the monsters it has damaged,
 * so each one takes damage once per shot.
 */
using UnityEngine;
using System.Collections;

public class ScrewShot : MonoBehaviour {
	
	private Vector3 _curDir;
	private Vector3 _startPos;
	private float _distanceToMove;
	public float _moveSpeed;
	
	private float _damage;
	
	private GameObject _owner;
	public GameObject _hitEffectPrefab;
	public AudioClip _audioOfWeapon;

	public string _targetTag;
	
	/// <summary>
	/// Monsters already damaged by this shot; IsAleadyHitObject checks it before any damage is
	/// applied.
	/// </summary>
	ArrayList _hitObjectList = new ArrayList();
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(_curDir* _moveSpeed * Time.deltaTime, Space.World);
		
		float moveDist = Vector3.Distance(_startPos, transform.position);
		
		// 거리가 충분해지면 삭제
		if(moveDist >= _distanceToMove)
		{
			_hitObjectList.Clear();
			Destroy(this.gameObject);
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.tag == _targetTag)
		{
			// A monster that leaves and re-enters the trigger is skipped here, because its first
			// entry was recorded.
			if(IsAleadyHitObject(col.gameObject) == true)
				return;
			
			if(_targetTag == "monster")
			{
				MonsterWalk monsterWalk = col.gameObject.GetComponent("MonsterWalk") as MonsterWalk;
				monsterWalk.OnDamage(_damage, _hitEffectPrefab, _audioOfWeapon, _owner);

				CharacterWalk charWalk = _owner.GetComponent("CharacterWalk") as CharacterWalk;
				charWalk.SetTargetMonster(col.gameObject);
				
				_hitObjectList.Add(col.gameObject);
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
		
		_curDir.Normalize();
		
		Quaternion newRot = Quaternion.LookRotation(_curDir);
		newRot *= Quaternion.Euler(-90.0f, 0, 0);
		
		transform.rotation = newRot;
	}
	
	public void SetDistanceToMove(float distance)
	{
		_startPos = transform.position;
		_distanceToMove = distance;
	}
	
	public void SetDamage(float damage)
	{
		_damage = damage;
	}
	
	public void SetOwner(GameObject owner)
	{
		_owner = owner;	
	}
	
	public bool IsAleadyHitObject(GameObject targetObject)
	{
		// Linear search comparing by reference, so the cost grows with each monster hit.
		for(int i = 0; i < _hitObjectList.Count; ++i)
		{
			if((GameObject)_hitObjectList[i] == targetObject)
			{
				return true;
			}
		}
		
		return false;
	}
}
