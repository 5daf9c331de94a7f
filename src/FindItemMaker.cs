/*
 * Marks one to three random child points of this object as gathering spots by spawning marker
 * objects near them, then logs a system message. Awake collects the child transforms once. The
 * ShowFindItemIcon coroutine draws distinct indices from that list, so no point is marked twice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FindItemMaker : MyClass
{
    public const int _MaxFindItemCount = 3;

    [HideInInspector]public List<Transform> _MakePosition = new List<Transform>();

    void Awake()
    {
        for (int i = 0; i < _transform.childCount; i++)
        {
            _MakePosition.Add(_transform.GetChild(i));
        }
    }

    public IEnumerator ShowFindItemIcon()
    {
        // Integer Random.Range excludes the upper bound, so this yields 1, 2 or 3.
        int _RandomCount = Random.Range(0, _MaxFindItemCount) + 1;

        if (_RandomCount > 0)
        {
            List<int> _RandomPos = GetRandomPosition(_RandomCount);

            for (int i = 0; i < _RandomPos.Count; i++)
            {
                Vector3 _Pos = _MakePosition[_RandomPos[i]].position;

                // Each marker is shifted by up to one unit on x and z around its spawn point.
                _Pos.x += Random.Range(-1.0f, 1.0f);
                _Pos.z += Random.Range(-1.0f, 1.0f);

                yield return new WaitForSeconds(Random.Range(0.0f, 0.2f));

                SimpleScript.MakeObjectWithParent("UI/MainScene/FindItem_Here", _Pos);
            }
            MainUIMgr.Singleton.ShowLog(MyLogType.System, MyUtil.GetLocalizeTextWithKey("채집이 가능한 스팟을 찾았다."));
        }
    }

    List<int> GetRandomPosition(int Count)
    {
        // The whole set is redrawn until no index repeats; for example [2, 0, 2] is rejected and
        // drawn again. Setting i and j to 999 ends both scan loops at once.
        List<int> _Pos = new List<int>();
        bool _Find = true;

        while (true)
        {
            _Pos.Clear();
            _Find = true;

            for (int i = 0; i < Count; i++)
            {
                _Pos.Add(Random.Range(0, _MakePosition.Count));
            }

            for (int i = 0; i < _Pos.Count; i++)
            {
                for (int j = 0; j < _Pos.Count; j++)
                {
                    if (i == j)
                        continue;

                    if (_Pos[i] == _Pos[j])
                    {
                        i = 999;
                        j = 999;
                        _Find = false;
                        break;
                    }
                }
            }

            if (_Find)
                break;
        }

        return _Pos;
    }
}
