/*
 * Falling projectile that moves along the normalized SetDir direction at _moveSpeed. It damages
 * each object tagged _targetTag that it passes through without stopping. On reaching y = 0 it is
 * removed and leaves a ground-hit effect.
 */
using UnityEngine;

public class MeteoMove : MonoBehaviour {
	
	private Vector3 _curDir;
	public float _moveSpeed;
	
	private float _damage;
	
	private GameObject _owner;
	public GameObject _hitEffectPrefab;
	public GameObject _groundHitEffectPrefab;
	public AudioClip _audioOfWeapon;

	public string _targetTag;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(_curDir* _moveSpeed * Time.deltaTime, Space.World);
		
		if(transform.position.y <= 0.0f)
		{
			// Destroy takes effect at the end of the frame, so transform.position is still
			// readable for placing the ground effect afterwards.
			Destroy(this.gameObject);
			
			GameObject newEffect = (GameObject)Instantiate(_groundHitEffectPrefab,transform.position, Quaternion.identity); 
			
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.tag == _targetTag)
		{
			if(_targetTag == "monster")
			{
				MonsterWalk monsterWalk = col.gameObject.GetComponent("MonsterWalk") as MonsterWalk;
				monsterWalk.OnDamage(_damage, _hitEffectPrefab, null, _owner);

				// Monster hits also make the owner's CharacterWalk target that monster, so _owner
				// must be set.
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
		
		_curDir.Normalize();
		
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
