using UnityEngine;

/// <summary>
/// Gold dropped by a dead monster: it flies to the player, who then shows the amount.
/// </summary>
public class Gold : MonoBehaviour {

	public float _flySpeed = 5.0f;

	private int _gold;
	private GameObject _player;

	public void SetGoldToPlayer(int gold)
	{
		_gold = gold;
		GameScene gameScene = GameObject.Find("GameScene").GetComponent("GameScene") as GameScene;
		_player = gameScene.playerObject;
	}

	void Update()
	{
		if (_player == null)
			return;

		transform.position = Vector3.MoveTowards(transform.position, _player.transform.position, _flySpeed * Time.deltaTime);

		// 도착하면 플레이어에게 골드 표시
		if (Vector3.Distance(transform.position, _player.transform.position) < 0.1f)
		{
			CharacterWalk script = _player.GetComponent("CharacterWalk") as CharacterWalk;
			script.OnGoldObtained(_gold);
			_player = null;
			Destroy(gameObject);
		}
	}
}
