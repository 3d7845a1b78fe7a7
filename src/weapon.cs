/*
 * Holds a weapon's stats. When its trigger touches a monster while the root character's
 * CharacterWalk reports a hit in progress, it deals that character's computed damage, critical if
 * rolled, and makes the monster the owner's target. SetOwner must be called before any hit,
 * because the hit code reads _owner.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
	public float _attackPower;
	public float _defense;
	public float _option1;
	public float _option2;
	public float _option3;

	public GameObject _hitEffectPrefab;
	public AudioClip _audioOfWeapon;
	
	private GameObject _owner;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	void AudioPlay(AudioClip audioClip)
	{
		// Plays only when the effSound preference equals 1.
		if(PlayerPrefs.GetInt("effSound")==1)
		{
			audio.PlayOneShot(audioClip);
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		// 몬스터만 처리함.
		if(col.tag=="monster")
		{	
			CharacterWalk rootWalk = transform.root.gameObject.GetComponent("CharacterWalk") as CharacterWalk;
			if(rootWalk.IsHitting() == true)
			{
				// 효과음
				AudioPlay(_audioOfWeapon);
				
				// 데미지계산.
				float damage = rootWalk.CalcDamage();
				bool critical = false;
				
				// 크리티컬 여부
				if(rootWalk.IsCritical()==true)
				{
					damage = rootWalk.GetCriticalDamage(damage);
					critical = true;
				}
				
				// 데미지를 입힘.
				MonsterWalk monsterWalk = col.gameObject.GetComponent("MonsterWalk") as MonsterWalk;
				monsterWalk.OnDamage(damage, _hitEffectPrefab, null, _owner, true, critical);
				
				// 공격당한 몬스터가 타겟으로 지정됨.
				CharacterWalk ownerWalk = _owner.GetComponent("CharacterWalk") as CharacterWalk;
				ownerWalk.SetTargetMonster(col.gameObject);
			}
		}
		
	}
	
	public void SetOwner(GameObject owner)
	{
		_owner = owner;
	}
	
	/// <summary>
	/// Attack power plus ten per point of option 1: power 50 with an option 1 of 2 gives 70.
	/// </summary>
	public float CalcDamage()
	{
		// 공격력 + 1옵션(10%)
		return _attackPower + _option1*10;
	}
	
	public float CalcAddHP()
	{
		return _option2*10;
	}
	
	public float CalcDefense()
	{
		return _defense;
	}
	
	public float GetCritical()
	{
		return _option3;
	}
}
