using System.Collections.Generic;

/// <summary>
/// Mob codes and level of one wave, handed to MonsterMaker.ShowMonster.
/// </summary>
public class MyMobData
{
    public List<string> MobCodeList;
    public int MobLv;
}
