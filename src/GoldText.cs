using UnityEngine;

/// <summary>
/// Digit prefabs for the numbers a character shows over its head: index = digit.
/// </summary>
public class GoldText : MonoBehaviour
{
	public GameObject[] _goldText;	// 획득 골드
	public GameObject[] _hitText;	// 받은 데미지
}
