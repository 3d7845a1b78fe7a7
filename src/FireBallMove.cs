/*
 * Straight projectile: the shooter calls SetDir, SetDistanceToMove, SetDamage and SetOwner. Update
 * then moves it and destroys it once it is the set distance from its start. The first trigger
 * contact with a collider tagged _targetTag damages that target and destroys the projectile.
 */
using UnityEngine;

public class FireBallMove : MonoBehaviour {
	
	private Vector3 _curDir;
	private Vector3 _startPos;
	private float _distanceToMove;
	public float _moveSpeed;
	
	private float _damage;
	
	private GameObject _owner;
	public GameObject _hitEffectPrefab;
	public AudioClip _audioOfWeapon;

	public string _targetTag;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(_curDir* _moveSpeed * Time.deltaTime, Space.World);
		
		// If SetDistanceToMove is never called, the distance stays zero and the ball is destroyed
		// on its first Update.
		float moveDist = Vector3.Distance(_startPos, transform.position);
		
		
		
		// 거리가 충분해지면 삭제
		if(moveDist >= _distanceToMove)
		{
			Destroy(this.gameObject);
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.tag == _targetTag)
		{
			// For monster targets the owner's CharacterWalk also records the monster as its
			// target, so _owner must be set before any hit.
			if(_targetTag == "monster")
			{
				MonsterWalk monsterWalk = col.gameObject.GetComponent("MonsterWalk") as MonsterWalk;
				monsterWalk.OnDamage(_damage, _hitEffectPrefab, _audioOfWeapon, _owner);
				
				CharacterWalk charWalk = _owner.GetComponent("CharacterWalk") as CharacterWalk;
				charWalk.SetTargetMonster(col.gameObject);
				
			}
			else if(_targetTag == "player")
			{
				CharacterWalk charWalk = col.gameObject.GetComponent("CharacterWalk") as CharacterWalk;
				charWalk.OnDamage(_owner, _damage, _hitEffectPrefab, _audioOfWeapon);
			}
			
			Destroy(this.gameObject);
		}
	}
	
	public void SetDir(Vector3 dir)
	{
		_curDir = dir;
		// Normalizing makes _moveSpeed the speed in units per second whatever the length of dir.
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
}
