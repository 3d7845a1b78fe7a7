using UnityEngine;

/// <summary>
/// The hired companion's mind: it drives the CharacterWalk of its own body, following the player
/// and fighting the monsters near it with basic attacks. Off until SetEnable.
/// </summary>
public class FellowWalk : MonoBehaviour {

	public float _followDistance = 2.0f;	// 이보다 멀어지면 플레이어를 따라감
	public float _searchRange = 6.0f;		// 이 거리 안의 몬스터를 공격

	private bool _enable = false;
	private GameObject _player;

	public void SetEnable(bool enable, GameObject player)
	{
		_enable = enable;
		_player = player;
	}

	void FixedUpdate()
	{
		if (_enable == false || _player == null)
			return;

		CharacterWalk walk = GetComponent("CharacterWalk") as CharacterWalk;
		// 공격, 피격중에는 CharacterWalk가 끝낼 때까지 기다림
		if (walk.IsDead() || walk.IsMode_Attack() || walk.IsMode_Damage())
			return;

		GameObject target = walk.GetTargetMonster();
		if (target != null && (target.GetComponent("MonsterWalk") as MonsterWalk).IsDead())
			target = null;
		if (target == null)
			target = FindMonster();
		walk.SetTargetMonster(target);

		if (target != null)
		{
			Vector3 dir = target.transform.position - transform.position;
			dir.y = 0.0f;
			if (dir.magnitude <= walk.GetAttackRange())
				walk.SetMode_Attack(false, 0, dir);
			else
				walk.SetDirAndRun(dir);
			return;
		}

		Vector3 toPlayer = _player.transform.position - transform.position;
		toPlayer.y = 0.0f;
		if (toPlayer.magnitude > _followDistance)
			walk.SetDirAndRun(toPlayer);
		else if (walk.IsMode_RunFront())
			walk.SetMode_Idle();
	}

	/// <summary>
	/// The nearest living monster within _searchRange, or null.
	/// </summary>
	GameObject FindMonster()
	{
		GameScene scene = GameObject.Find("GameScene").GetComponent("GameScene") as GameScene;
		GameObject found = null;
		float nearest = _searchRange;
		foreach (System.Collections.Generic.KeyValuePair<int, GameObject> monster in scene.MonsterObjectDic)
		{
			if (monster.Value == null)
				continue;
			MonsterWalk script = monster.Value.GetComponent("MonsterWalk") as MonsterWalk;
			if (script.IsDead())
				continue;
			float dis = Vector3.Distance(transform.position, monster.Value.transform.position);
			if (dis < nearest)
			{
				nearest = dis;
				found = monster.Value;
			}
		}
		return found;
	}
}
