/*
 * Spawns characters at the start of a stage: the player's other living party members around the
 * player, and the delivery's heroes at distinct child points of this object. MakeMyTeam builds
 * each party member from stored character data, gives it AI and adds it to the scene's player
 * list. MakeHero needs delivery data. It marks the first hero as leader, adds every hero to the
 * scene's hero list, and then destroys this maker.
 */
using UnityEngine;
using System.Collections.Generic;


public class HeroMaker : MyClass
{
    public List<Transform> _MakePosition = new List<Transform>();

    void Awake()
    {
        for (int i = 0; i < _transform.childCount; i++)
        { 
            _MakePosition.Add(_transform.GetChild(i));
        }
    }

    public void MakeMyTeam()
    {
        int _CharCount = UserMgr.Singleton._CharList.Count;

        for (int i = 0; i < _CharCount; i++)
        {
            // The currently controlled character already exists in the scene, so it is skipped.
            if ((int)UserMgr.Singleton._CurrentCharIndex == i)
                continue;

            CharData _CharData = UserMgr.Singleton._CharList[i];

            // Characters with exactly zero HP are left out of the party.
            if (_CharData._HP == 0)
            {
                continue;
            }

            string _CharCode = _CharData.GetCharCode();

            Vector3 _Pos = MainSceneMgr.Singleton._MyChar.position;

            // Each member lands within three units of the player on x and z.
            _Pos.x += Random.Range(-3.0f, 3.0f);
            _Pos.z += Random.Range(-3.0f, 3.0f);

            GameObject _NewChar = SimpleScript.MakeObjectWithParent("Character/MyChar/" + _CharCode, _Pos);

            Player _MyTeam = _NewChar.GetComponent<Player>();
            
            _MyTeam.SetCharDataWithCharType(_CharData, MyCharType.Player);
            _MyTeam.SetBodyAngle(new Vector3(0.0f, 90.0f, 0.0f));

            _MyTeam.SetTopViewAngle();
            _MyTeam.SetAI();

            MainSceneMgr.Singleton._PlayerList.Add(_MyTeam);

            // On boss floors the members are held in place; with _BossDungeonFloor at 10, floor 20
            // gives remainder 0 and stops them, while floor 21 does not.
            if (MainSceneMgr._StageData._Floor % MyUtil.GetConfigDB()._BossDungeonFloor == 0)
            {
                _MyTeam._Go = false;
            }
        }
    }

    public void MakeHero()
    {
        if (MainSceneMgr._StageData._DeliveryData == null)
            return;

        int _HeroCount = MainSceneMgr._StageData._DeliveryData._HeroList.Count;
       
        List<GameObject> _Pos = GetRandomPosition(_HeroCount);
 
       
        for (int i = 0; i < _HeroCount; i++)
        {
            string _HeroSpriteName = MainSceneMgr._StageData._DeliveryData._HeroList[i];

            GameObject _NewHero = SimpleScript.MakeObjectWithParent("Character/Hero/Hero_01", _Pos[i].transform.position);
            MainSceneMgr.Singleton._HeroList.Add(_NewHero.transform);
            Hero _Hero = _NewHero.GetComponent<Hero>();
            _Hero.SetHeroSprtie(_HeroSpriteName);

            if (i == 0)
            {
                // The first entry of the hero list becomes the leader and is stored on the scene
                // manager.
                _Hero._Leader = true;
                MainSceneMgr.Singleton._LeaderHero = _NewHero;
            }
            
            _Hero.SetTopViewAngle();

            //히어로 이름 등록
            string _NameKey = "HeroNameList/" + MainSceneMgr._StageData._DeliveryData._HeroName[i];
            // The name key reads _HeroName at the same index, so that list needs at least as many
            // entries as _HeroList.
            _Hero.SetName(MyUtil.GetLocalizeTextWithKey(_NameKey));
        }
        Destroy(gameObject);
    }

    List<GameObject> GetRandomPosition(int Count)
    {
        List<GameObject> _Pos = new List<GameObject>();
        List<int> _MakeList = new List<int>();

        // Draws repeat until all indices differ, and the indices are then mapped to spawn-point
        // objects in draw order.
        bool _AllDistinct = true;

        while (true)
        {
            _MakeList.Clear();
            _AllDistinct = true;

            for (int i = 0; i < Count; i++)
            {
                _MakeList.Add(Random.Range(0, _MakePosition.Count));
            }

            for (int i = 0; i < _MakeList.Count; i++)
            {
                for (int j = 0; j < _MakeList.Count; j++)
                {
                    if (i == j)
                        continue;

                    if (_MakeList[i] == _MakeList[j])
                    {
                        i = 999;
                        j = 999;
                        _AllDistinct = false;
                        break;
                    }
                }
            }

            if (_AllDistinct)
                break;
        }

        for (int i = 0; i < _MakeList.Count; i++)
        {
            _Pos.Add(_MakePosition[_MakeList[i]].gameObject);
        }

        return _Pos;
    }
}
