/*
 * Plain data for one stage run: stage codes with a current index, rewards, drop item and
 * probability lists, and mode flags. The obscured fields store numbers in an encrypted in-memory
 * form and convert to int implicitly.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class StageData
{
    public StageMode _StageMode;
    public string _EventCode;
    public int _CurrentIndex = 0;
    public List<string> _StageCodeList = new List<string>();
    public ObscuredInt _RewardExp;
    public DeliveryData _DeliveryData = new DeliveryData();
    public ObscuredInt _DropItemProbability;
    public List<string> _DropItemList = new List<string>();
    public List<int> _DropItemListProbability = new List<int>();
    public ObscuredInt _RewardCoin = 0;
    public ObscuredInt _Reward_BP;
    public ObscuredInt _Floor;
    public ObscuredInt _InfinityStageIndex;
	public MyLeagueMode _LeagueMode;
    public bool _IsItemMode;
    public MyGimmickType _GimmickType;
    public void Clear()
    {
        _EventCode = string.Empty;
        _CurrentIndex = 0;
         _StageCodeList.Clear();
        _RewardExp = 0;
       // Unlike the lists, which are emptied, _DeliveryData becomes null, so it must be reassigned
       // before use after Clear. _StageMode, _LeagueMode and _IsItemMode keep their values.
       _DeliveryData = null;
        _DropItemProbability = 0;
        _DropItemList.Clear();
        _RewardCoin = 0;
        _DropItemListProbability.Clear();
        _Reward_BP = 0;
        _Floor = 0;
        _InfinityStageIndex = 0;
        _GimmickType = MyGimmickType.None;
    }
}
