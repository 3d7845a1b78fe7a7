using UnityEngine;

/// <summary>
/// Data for a potion item, read by other code.
/// </summary>
public class PotionHP : MonoBehaviour {
	public int		itemUID;		// 물약아이템 UID
	public float	hpAmount;		// 자신 HP 회복량
	public float	mpAmount;		// 자신 MP 회복량
	public float	partyHP;		// 파티원 HP 회복량
	public float	coolTime;		// 사용 쿨타임
}
