using UnityEngine;

/// <summary>
/// Item table row; localized names and option texts sit beside the base fields.
/// </summary>
[System.Serializable]
public class ITEM {
	public enum ITEMTYPE
	{
		WEAPON = 0,
		POTION = 2,
		SEAL = 7
	};
	public enum WEAPONGRADE
	{
		NORMAL = 0,
		RARE = 1,
		CASH = 2
	};

	public string		name;
	public string		nameKR;		// 한국어(2013-05-07 추가)
	public string		nameJP;		// 일본어(2013-05-21 추가)
	public string		nameENG;	// 영문(2013-05-24 추가)
	public string		nameHK;		// 중국어(2013-05-24 추가)
	public int			UniqueID;
	public int			prefabIndex;

	public bool			shopDisplay;  // 상점에서의 출력...
	public int			currencyType;		// 재화 - 백금동전
	public int			price;				// 가격.
	public int			level;				// 레벨.
	public float		attack;				// 공격력
	public float		defense;			// 방어력
	public float		stat1;
	public float		stat2;
	public float		stat3;
	public string		option;
	public string		optionENG;	// 영문(2013-05-24 추가)
	public string		optionJP;	// 일본어(2013-05-21 추가)
	public string		optionHK;	// 중국어(2013-05-24 추가)
	public string		option2;
	
	public int			categoryType;		// 양손, 갑옷, 보조무기...
	public int			subCategory;            //(2013-09-02 추가)
	/// <summary>
	/// Read elsewhere as 2 for consumable and 3 for costume.
	/// </summary>
	public int			itemType;			// 무기? 방어구 등
	public int			partsType;			// Vehicle용 파츠(방탄판, 엔진 등로 구분 짓기 위함)
	public int			classID;			// 장착 가능 클래스
	public int			gender;				// 성별
	public int			grade;				// 장비 등급(아이템 색상으로 대체 : 회색, 녹색, 파란, 보라, 주황.)
	public bool			upgrade;			// 업그레이드 가능 여부

    public Texture2D    texture;
    public Texture2D[]    genderTexture;

	// 소유 여부
	[HideInInspector]
	public	bool		IsOwned;
	[HideInInspector]
	public	int			ownedCount;

}
