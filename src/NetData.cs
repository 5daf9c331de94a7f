/*
 * Game data records are held in anti-cheat obscured fields, and each has a nested Decryption twin
 * with plain int, bool and string fields. GetDectryption copies a record into its plain twin, and
 * GetEncryption copies it back, using the library's implicit conversions. MessageData converts its
 * nested ItemData through ItemData's own pair.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 선물정보
/// </summary>
[System.Serializable]
public class DeliveryData
{
	public bool _Clear; // 클리어유무

	public ObscuredInt _ThemeCode = 0;					// 테마코드
	public ObscuredInt _Level = 0;						// 레벨
	public string _StageCode = System.String.Empty;	// 스테이지코드

	public List<string> _HeroName = new List<string>();// 유닛이름
	public List<string> _HeroList = new List<string>();// 유닛리스트(##으로 나뉨)

	public ObscuredInt _RewardCoin;// COIN
	public ObscuredInt _RewardKey;	// KEY

	public ObscuredBool _Accept = false;// 받기유무

	public DeliveryType _DeliveryType;	// 선물타입

	public ObscuredString _StoryCode;	// 스토리코드

	/// <summary>
	/// Copies field by field, but _HeroName and _HeroList are assigned by reference, so the clone
	/// and the source share the same lists and changes to one show in the other.
	/// </summary>
	public DeliveryData Clone()
	{
		return new DeliveryData
		{
			_Clear = this._Clear,
			_ThemeCode = this._ThemeCode,
			_Level = this._Level,
			_StageCode = this._StageCode,
			_HeroName = this._HeroName,
			_HeroList = this._HeroList,
			_RewardCoin = this._RewardCoin,
			_RewardKey = this._RewardKey,
			_Accept = this._Accept,
			_DeliveryType = this._DeliveryType,
			_StoryCode = this._StoryCode
		};
	}

	/// <summary>
	/// Each obscured field is read as its plain value through an implicit conversion; the two lists
	/// are shared, not copied.
	/// </summary>
	public Decryption GetDectryption()
	{
		return new Decryption
		{
			_Clear = this._Clear,
			_ThemeCode = this._ThemeCode,
			_Level = this._Level,
			_StageCode = this._StageCode,
			_HeroName = this._HeroName,
			_HeroList = this._HeroList,
			_RewardCoin = this._RewardCoin,
			_RewardKey = this._RewardKey,
			_Accept = this._Accept,
			_DeliveryType = this._DeliveryType,
			_StoryCode = this._StoryCode
		};
	}

	public class Decryption
	{
		public bool _Clear;

		public int _ThemeCode;				// 테마코드
		public int _Level;					// 레벨
		public string _StageCode = System.String.Empty;	// 스테이지코드

		public List<string> _HeroName = new List<string>();// 유닛이름
		public List<string> _HeroList = new List<string>();// 유닛리스트(##으로 나뉨)

		public int _RewardCoin;	// COIN
		public int _RewardKey;	// KEY

		public bool _Accept = false;	// 받기유무

		public DeliveryType _DeliveryType;	// 선물타입

		public string _StoryCode;

		/// <summary>
		/// Reverses GetDectryption by wrapping each plain value back into an obscured field; after
		/// a round trip the lists are still the same instances.
		/// </summary>
		public DeliveryData GetEncryption()
		{
			return new DeliveryData
			{
				_Clear = this._Clear,
				_ThemeCode = this._ThemeCode,
				_Level = this._Level,
				_StageCode = this._StageCode,
				_HeroName = this._HeroName,
				_HeroList = this._HeroList,
				_RewardCoin = this._RewardCoin,
				_RewardKey = this._RewardKey,
				_Accept = this._Accept,
				_DeliveryType = this._DeliveryType,
				_StoryCode = this._StoryCode
			};
		}
	}
}

/// <summary>
/// 수신 정보
/// </summary>
[System.Serializable]
public class MessageData
{
	public MessageDataType _Type;	// 타입

	public ItemData _ItemData;	// 아이템 정보
	public ObscuredInt _Count;	// 수량

	/// <summary>
	/// The nested item is converted by its own GetDectryption, so the plain twin holds an
	/// ItemData.Decryption.
	/// </summary>
	public Decryption GetDectryption()
	{
		return new Decryption
		{
			_Type = this._Type,
			_ItemData = this._ItemData.GetDectryption(),
			_Count = this._Count
		};
	}

	public class Decryption
	{
		public MessageDataType _Type;	// 타입

		public ItemData.Decryption _ItemData;	// 아이템 정보
		public int _Count;	// 수량

		public MessageData GetEncryption()
		{
			return new MessageData
			{
				_Type = this._Type,
				_ItemData = this._ItemData.GetEncryption(),
				_Count = this._Count
			};
		}
	}
}
