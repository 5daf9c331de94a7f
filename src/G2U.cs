/*
 * Exposes the data table components on this GameObject through static fields, so any script can
 * read them without holding a reference.
 */
using UnityEngine;
using Google2u;

public class G2U : MonoBehaviour
{
	/// <summary>
	/// Each field is set only in Awake, so reading one earlier returns null.
	/// </summary>
	public static Char_Db _Char_DB;
	public static Skin_Db _Skin_DB;
	public static Item_Db _Item_DB;
	public static Stage_Db _Stage_DB;
	public static Monster_Db _Monster_DB;
	public static Boss_Db _Boss_DB;
	public static Delivery_Db _Delivery_DB;
	public static BlackSmith_Db _BlackSmith_DB;
	public static Crystal_Db _Crystal_DB;
	public static Gacha_Db _Gacha_DB;
	public static Config_Db _Config_DB;
	public static UniquePoint_Db _UniquePoint_DB;
	public static Dungeon_DB _Dungeon_DB;
	public static Achievement_Db _Achievement_DB;
	public static Quest_Db _Quest_DB;
	public static League_Db _League_DB;
	public static Evolution_Db _Evolution_DB;
	
	/// <summary>
	/// Runs in Awake so the fields are filled before other scripts' Start. GetComponent leaves a
	/// field null if its component is missing, and any later G2U instance overwrites all seventeen
	/// fields.
	/// </summary>
	void Awake()
	{
		_Char_DB = GetComponent<Char_Db>();
		_Skin_DB = GetComponent<Skin_Db>();
		_Item_DB = GetComponent<Item_Db>();
		_Stage_DB = GetComponent<Stage_Db>();
		_Monster_DB = GetComponent<Monster_Db>();
		_Boss_DB = GetComponent<Boss_Db>();
		_Delivery_DB = GetComponent<Delivery_Db>();
		_BlackSmith_DB = GetComponent<BlackSmith_Db>();
		_Crystal_DB = GetComponent<Crystal_Db>();
		_Gacha_DB = GetComponent<Gacha_Db>();
		_Config_DB = GetComponent<Config_Db>();
		_UniquePoint_DB = GetComponent<UniquePoint_Db>();
		_Dungeon_DB = GetComponent<Dungeon_DB>();
		_Achievement_DB = GetComponent<Achievement_Db>();
		_Quest_DB = GetComponent<Quest_Db>();
		_League_DB = GetComponent<League_Db>();
		_Evolution_DB = GetComponent<Evolution_Db>();
	}
}
