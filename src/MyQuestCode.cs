// Names are the Quest_Db "_Quest_Code" strings; the kill quest is 0.
public enum MyQuestCode
{
    KillMonster,
    Kill = KillMonster,
    Use_Potion_01,
    Use_Skill_01,
    Use_Buff_01,
    Clear_Stage_01,
    Item_Sell_01,
    Buy_Item_01,
    Make_Item_01,
    Item_Destroy_01,
    Use_Merge_01,
    Use_Key_01,
    Get_BlackSmith_Exp_01
}
